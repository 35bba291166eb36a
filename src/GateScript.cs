/*
 * Each call to OpenClose turns the object's 2D box collider on if it was off, or off if it was on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GateScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		
	}

	public void OpenClose()
	{
		gameObject.GetComponent<BoxCollider2D>().enabled = !gameObject.GetComponent<BoxCollider2D>().enabled;
	}
}
