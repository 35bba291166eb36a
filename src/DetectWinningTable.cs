/*
 * Gathers each line's reward after a spin, credits the total to the coin balance, then plays the
 * effects and shows each paying line in turn. GetWinner needs each line's Values set first, which
 * ColumnManager does. Spinning stays blocked until the coroutine has shown every winner.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DetectWinningTable : MonoBehaviour
{
	public Text NotifyText;
	public Text FullWinningsText;
	public AudioSource CoinSound;

	public List<GameObject> Lines;
	public ParticleSystem[] Coins;

	private bool ShowWinnings = false;
	internal int[,] Values = new int[3, 5];
	private Dictionary<int, int> _reward = new Dictionary<int, int>();

	// Use this for initialization
	void Start ()
	{
		FullWinningsText.text = "0";
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GetWinner()
	{
		_reward = new Dictionary<int, int>();

		foreach (var line in Lines)
		{
			var wins = line.GetComponent<LineItem>().Check();

			if (wins.Count == 0) continue;

			foreach (var w in wins)
			{
				// Five cells can hold only one group of three or more, so each line adds at most
				// one entry, keyed by its number.
				_reward.Add(line.GetComponent<LineItem>().LineNumber, w.Value);
			}

		}
		ShowWinnings = true;
		StartCoroutine(NotifyWinnings());
	}

	IEnumerator NotifyWinnings()
	{
		var fullWin = _reward.Sum(r => r.Value);

		FullWinningsText.text = fullWin.ToString();
		// Coins are credited once, before the per-line display starts.
		GameInfo.Coins += fullWin;

		if (_reward.Count > 0)
		{
			ShowCoins();
			gameObject.GetComponent<AudioSource>().Play();
			CoinSound.Play();
		}

		foreach (var r in _reward)
		{
			Debug.Log("Line " + r.Key + " Pays " + r.Value);

			NotifyText.text = "Line " + r.Key + " Pays " + r.Value;
			// The name is built as "Line" plus the number, which matches the way LineItem reads
			// its number from its own name.
			LineItem winningLine = GameObject.Find("Line" + r.Key).GetComponent<LineItem>();
			winningLine.ToggleLine();

			// Each line shows for two seconds, then a one-second gap follows, so three winners
			// delay the next spin by nine seconds.
			yield return new WaitForSeconds(2f);

			winningLine.ToggleLine();
			NotifyText.text = string.Empty;

			yield return new WaitForSeconds(1f);
		}

		ColumnManager.CanSpin = true;
	}

	void ShowCoins()
	{
		foreach (var c in Coins)
		{
			c.Play();
		}
	}
}
