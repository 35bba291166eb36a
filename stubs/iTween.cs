// Stand-in for the iTween plug-in (tweening): MoveTo moves in a straight line at an even speed and rests
// exactly on the position at the end; PunchScale leaves the scale as it was.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutElastic }

    public static class Defaults { public static EaseType easeType; }

    Vector3 from, to;
    float time, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.time = time;
    }

    public static void PunchScale(GameObject target, Vector3 amount, float time) { }

    void Update()
    {
        elapsed += Time.deltaTime;
        var k = Math.Min(1f, elapsed / time);
        transform.position = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
        if (k >= 1) gameObject.components.Remove(this);
    }
}
