/*
 * Copies the shared level, experience and coin values into the header UI once on start, then again
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderBar : MonoBehaviour
{
	public Text LevelBarText;
	public GameObject LevelBarFill;
	public Text CoinText;


	// Use this for initialization
	void Start()
	{
		LevelBarText.text = GameInfo.Level.ToString();
		// Experience is used directly as the bar's fill, so it is read as a fraction from 0 to 1.
		LevelBarFill.GetComponent<Image>().fillAmount = GameInfo.Experience;
		CoinText.text = GameInfo.Coins.ToString();
	}
	
	// Update is called once per frame
	void Update()
	{
		CoinText.text = GameInfo.Coins.ToString();
		LevelBarText.text = GameInfo.Level.ToString();
		LevelBarFill.GetComponent<Image>().fillAmount = GameInfo.Experience;
	}
}
