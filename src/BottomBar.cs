using UnityEngine;


/// <summary>
/// Start and Update are empty, so attaching this component changes no state.
/// </summary>
public class BottomBar : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
