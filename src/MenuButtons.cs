/*
 * Runs one level-select button. On start it shows the locked or the active child, depending on
 * whether the coin balance reaches UnlockAmount. When pressed, it stores the chosen theme and
 * loads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuButtons : MonoBehaviour
{
	public GameObject Locked;
	public GameObject Active;
	public GameThemes LevelType;
	public int UnlockAmount;

	// Use this for initialization
	void Start ()
	{
		// A button without a Locked object skips the check and keeps both children as they are in
		// the scene.
		if (Locked == null) return;
		if (GameInfo.Coins >= UnlockAmount)
		{
			Locked.SetActive(false);
			Active.SetActive(true);
		}
		else
		{
			Locked.SetActive(true);
			Active.SetActive(false);
		}
	}

	public void EnterLevel()
	{
		iTween.PunchScale(gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);
		// All three listed themes take the same path, and any other value only plays the punch
		// animation.
		switch (LevelType)
		{
			case GameThemes.Level1:
				GameInfo.LevelTheme = LevelType;
				SceneManager.LoadScene("GamePlay");
				break;
			case GameThemes.Level2:
				GameInfo.LevelTheme = LevelType;
				SceneManager.LoadScene("GamePlay");
				break;
			case GameThemes.Level3:
				GameInfo.LevelTheme = LevelType;
				SceneManager.LoadScene("GamePlay");
				break;
		}
	}
}
