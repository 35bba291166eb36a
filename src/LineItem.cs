/*
 * Defines one payline. It reads one row per column from the shared 3x5 grid, counts bonus symbols
 * and repeated values, and returns a reward for each value that appears three or more times. Check
 * can also set the free spin flag, and ColumnManager uses up that flag on the next spin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LineItem : MonoBehaviour
{
	public Color32 LineColor;
	/// <summary>
	/// Each entry is the row index, 0 to 2, to read for that column, and the -1 defaults must be
	/// replaced before Check runs.
	/// </summary>
	public int[] ColumnsToCheck = new int[] { -1, -1, -1, -1, -1 };

	public bool DebugInfo;
	public int[,] Values;

	internal int LineNumber = 0;

	void GetLineNumber()
	{
		// The last piece after splitting on 'e' is the number, so "Line3" gives 3.
		var nameParts = gameObject.name.Split('e');
		LineNumber = int.Parse(nameParts.Last());
	}

	// Use this for initialization
	void Start()
	{
		GetLineNumber();
		gameObject.GetComponent<Renderer>().material.color = LineColor;
	}
		
	internal void ToggleLine()
	{
		gameObject.GetComponent<LineRenderer>().enabled = !gameObject.GetComponent<LineRenderer>().enabled;
	}

	public Dictionary<int, int> Check()
	{
		var linePath = new List<int>();

		for (var t = 0; t < ColumnsToCheck.Length; t++)
		{
			linePath.Add(Values[ColumnsToCheck[t], t]);
		}

		int bonusCount = linePath.Count(result => result == 13);

		if (GameInfo.FreeSpin == false && bonusCount > 2)
		{
			GameInfo.FreeSpin = true;

			GameObject.FindGameObjectWithTag("FreeSpin").GetComponent<Animator>().Play("FreeSpinAnimation");
		}

		var query = from i in linePath
			group i by i
			into g
			where g.Count() > 2
			select new { element = g.Key, counter = g.Count() };

		var score = query.ToDictionary(x => x.element, x => x.counter);

		var reward = score.ToDictionary(w => w.Key, w => (w.Value + (bonusCount * 2)) * (LineNumber * GameInfo.BetNumber / 3));

		if (DebugInfo == false) return reward;

		Debug.Log("count: " + score.Count);

		foreach (var s in score)
		{
			Debug.Log("e: " + s.Key + " - c: " + s.Value);
		}

		var debugPath = "[";
		for (var d = 0; d < ColumnsToCheck.Length; d++)
		{
			debugPath += Values[ColumnsToCheck[d], d] + "-";
		}
		debugPath += "]";
		Debug.Log(debugPath);

		return reward;
	}
}
