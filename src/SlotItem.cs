using UnityEngine;

public class SlotItem : MonoBehaviour
{
	public Sprite[] SpriteArray;

	internal SlotType Type;
	internal bool Move;

	[SerializeField]
	internal int Value;

	void Start()
	{
		NewSprite();
	}

	// Update is called once per frame
	void Update()
	{

	}

	internal void NewSprite()
	{
		// Value is uniform over all sprites; index 13 and above is typed as Bonus.
		Value = Random.Range(0, SpriteArray.Length);
		Type = Value < 13 ? SlotType.Regular : SlotType.Bonus;

		GetComponent<SpriteRenderer>().sprite = SpriteArray[Value];
	}

	internal void SetMove()
	{
		Move = !Move;
	}
}
