/*
 * Loads the welcome scene seven seconds after Start through a delayed Invoke call.
 */
using UnityEngine;
using System.Collections;

public class PlayVideo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("Welcome", 7.0f);
	}

	void Welcome ()
	{
		Application.LoadLevel("Welcome-scene");
	}

	IEnumerator PlayTheVideo ()
	{
		yield return new WaitForSeconds(2);

		Application.LoadLevel("Welcome-scene");
	}

}
