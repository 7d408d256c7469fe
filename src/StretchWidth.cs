using UnityEngine;

/// <summary>
/// Shows the splash screen for 6.5 seconds, then loads the welcome scene.
/// </summary>
public class StretchWidth : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("width is " + renderer.bounds.size.x);
		Debug.Log("height is " + renderer.bounds.size.y);
		Invoke("Welcome", 6.5f);
	}

	void Welcome() {
		Application.LoadLevel("Welcome-scene");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
