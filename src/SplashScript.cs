/*
 * Loads the saved game data once, then fills a progress bar over LoadTime seconds before switching
 * to the login scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScript : MonoBehaviour
{
	public Image FillBar;
	public float LoadTime;

	private float _timer;

	// Use this for initialization
	void Start ()
	{
		GameInfo.LoadData();
	}
	
	void Update ()
	{
		if (_timer >= LoadTime)
		{
			SceneManager.LoadScene("LoginScene");
		}
		else
		{
			_timer += Time.deltaTime;
			FillBar.fillAmount = _timer / LoadTime;
		}
	}
}
