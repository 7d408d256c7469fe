/*
 * Sizes and places the pause button's GUI texture for the screen resolution, and asks the main GUI
 * manager to pause when it is clicked while time is running.
 */
using UnityEngine;

public class PauseButtonController : MonoBehaviour {
	
	void Start () {
		// Both ratios reduce to fixed viewport fractions, 0.86 and 0.10, whatever the screen size.
		float xScale = (Screen.width * 0.86f) / (Screen.width);
		float yScale = (Screen.height*0.10f)/Screen.height;

		Vector3 scale = new Vector3(Screen.width, Screen.height, 1);
			
		scale.x = xScale;
		scale.y = yScale;
			
		transform.position = scale;

		GameState.ResolutionType type = GameState.GetResolutionType();
				
		float scaleDownFactor = GameState.getScaleDownFactor(type);
		float scaleFactor = GameState.getScaleFactor(type);

		Rect rect = guiTexture.pixelInset;
		transform.position = Vector3.zero;

		// Dividing by the resolution's scale-down factor shrinks the inset: a factor of 2 turns a
		// 100-pixel button into 50.
		rect.height = rect.height/scaleDownFactor;
		rect.width = rect.width/scaleDownFactor;
				
		rect.x = Screen.width - rect.width;
		rect.y = Screen.height - rect.height;

		// The x offset keeps the button flush with the right edge, while y is set to 8 pixels
		// times the scale factor above the bottom.
		rect.y = 8 * scaleFactor;

		guiTexture.pixelInset = rect;
	}

	void OnMouseDown()
	{
		// A time scale of zero means the game is already paused, so the click is ignored.
		if (Time.timeScale == 0)
		{
			return;	 
		} 
		MainGameGUIManager.current.SendMessage("PauseGame");
	}
}
