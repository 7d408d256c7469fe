/*
 * Scales the GUI texture of the object named Coin by the resolution factor and pins it near the
 * top-left, inset by a tenth of its width.
 */
using UnityEngine;

public class GUIElementPLacementController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameState.ResolutionType resolution = GameState.GetResolutionType ();
		float scale = GameState.getScaleFactor (resolution);
		if(Equals (gameObject.name, "Coin")) {
			Rect rect = guiTexture.pixelInset;
			transform.position = Vector3.zero;
			rect.height = rect.height*scale;
			rect.width = rect.width*scale;
			rect.x = rect.width*0.1f;
			rect.y = Screen.height-rect.height*1.2f;
			guiTexture.pixelInset = rect;
		}
	}
}
