/*
 * Clicking this object's collider plays a click sound, then quits the application.
 */
using UnityEngine;

public class YouDiedController : MonoBehaviour {

	public AudioClip clickSound;

	void OnMouseDown()
	{
		audio.PlayOneShot(clickSound);
		Application.Quit();
	}
}
