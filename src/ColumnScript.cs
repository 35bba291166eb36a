/*
 * Builds one reel column as a vertical stack of slot copies, scrolls the stack down while
 * spinning, and wraps each slot that passes a fixed height back to the top with a new random
 * symbol. On stop it tweens the slots onto a fixed row grid. Reel flips the spinning flag rather
 * than setting it, so ColumnStop, which calls Reel, must follow exactly one earlier Reel call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColumnScript : MonoBehaviour
{
	[SerializeField]public GameObject Slot;
	public DetectWinningTable TableManager;

	public float SlotHeight = 1.5f;
	public float Reelspeed = 100f;
	internal bool IsSpin;

	public List<GameObject> SlotCollection = new List<GameObject>();

	public float SpinTime = 3;

	// Use this for initialization
	void Start ()
	{
		for (var i = 0; i < Slot.GetComponent<SlotItem>().SpriteArray.Length; i++)
		{
			// Each copy sits SlotHeight above the one before, starting at the column's own
			// position, and Slot ends up pointing at the last copy.
			Slot = Instantiate(Slot, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + (i * SlotHeight), gameObject.transform.position.z), Quaternion.identity, gameObject.transform);
			SlotCollection.Add(Slot);
		}
	}

	public void Reel()
	{
		IsSpin = !IsSpin;
	}

	// Update is called once per frame
	void Update () {

		if (!IsSpin) return;
		
		foreach (var slot in SlotCollection)
		{
			float moveAmount = Reelspeed * Time.deltaTime;
			slot.transform.Translate(Vector3.down * moveAmount);

			if (!(slot.transform.position.y <= -2.17f)) continue;
			MoveUp(slot);

		}
	}

	public void MoveUp(GameObject item)
	{
		var newPosition = item.transform.position;
		// The jump is one full stack height, so spacing is kept: with SlotHeight 1.5 and 14 slots,
		// 1.5 + 13 * 1.5 = 21.
		newPosition.y = newPosition.y + SlotHeight + ((SlotCollection.Count - 1) * SlotHeight);
		item.transform.position = newPosition;
		item.GetComponent<SlotItem>().NewSprite();
	}

	public void ColumnStop()
	{
		Reel();

		for (var i = 0; i < SlotCollection.Count; i++)
		{
			iTween.Defaults.easeType = iTween.EaseType.easeOutElastic;
			// Targets come from list order, not current height, so the slots settle at -1.8, -0.3,
			// 1.2 and so on for SlotHeight 1.5.
			iTween.MoveTo(SlotCollection[i], new Vector3(SlotCollection[i].transform.position.x, -1.8f + (i * SlotHeight), SlotCollection[i].transform.position.z), 1f);
		}
	}
}
