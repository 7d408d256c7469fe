/*
 * Draws a booster-selection panel with Unity's immediate-mode GUI, where the player ticks up to
 * GameSetting.MAX_POWER_COUNT_IN_ONE_GAME of four boosters before play. Each OnGUI pass reads each
 * booster's unlock status and owned count from PlayerPrefs and picks the textures to show. Clicks
 * on the check buttons go through ToggleThisPower, which keeps the running selection count and
 * writes the USE_ keys that Start cleared. Info and add buttons fill the dialog fields and raise
 * showDialog, which turns the panel's close, info, check and OK controls into plain pictures until
 * the dialog closes. Close returns to the scene named by the static fromScene, and OK loads the
 * play level.
 */
using UnityEngine;

public class SelectBoosterScene : MonoBehaviour {

	/// <summary>
	/// These values are used only as keys for GetTextureSize. Their numbers are not read anywhere
	/// in this class.
	/// </summary>
	private enum TextureType {
		booster = 0,
		check = 1,
		close = 2,
		ok = 3,
		skip = 4,
		add = 5,
		info = 6,
		dialog_redcape = 7,
		dialog_timer = 8,
		dialog_doublescore = 9,
		dialog_doublecoin = 10,
        dialog_redcape_extra = 11,
	}
	/// <summary>
	/// Base pixel sizes of each texture before scaling by scaleFactor. Any TextureType without a
	/// case returns Vector2.zero, which would draw nothing, so a new enum value needs a size here
	/// too.
	/// </summary>
	private Vector2 GetTextureSize(TextureType textureType) {
		switch(textureType) {
			case TextureType.booster: return new Vector2(66f,108f);
			case TextureType.check: return new Vector2(32f,32f);
			case TextureType.close: return new Vector2(32f,32f);
			case TextureType.ok: return new Vector2(116,42);
			// The skip art is drawn at 60 percent of its 147x63 source, giving 88.2 x 37.8 before
			// scaleFactor.
			case TextureType.skip: return new Vector2(147*0.6f,63*0.6f);
			case TextureType.add: return new Vector2(36,36);
			case TextureType.info: return new Vector2(28,28);
            case TextureType.dialog_redcape: return new Vector2(140 / 3f, 208 / 3f);
			case TextureType.dialog_timer: return new Vector2(182/3f,204/3f);
			case TextureType.dialog_doublescore: return new Vector2(228/3f,208/3f);
			case TextureType.dialog_doublecoin: return new Vector2(190/3f,208/3f);
            case TextureType.dialog_redcape_extra: return new Vector2(555, 184);
		}
		return Vector2.zero;
	}
	/// <summary>
	/// Chooses the dialog body that OnGUI draws. text shows dialogTitle as a heading with
	/// dialogText below it. Each other value shows that booster's picture. redcape also places
	/// dialogText beside its picture and adds an extra image below.
	/// </summary>
	private enum DialogType {
		text,
		redcape,
		timer,
		doublescore,
		doublecoin,
	}
	/// <summary>
	/// Decides what the dialog's OK button does. close_dialog hides the dialog and go_to_shop loads
	/// the "shop" scene. The close button hides the dialog whatever this holds.
	/// </summary>
	private enum DialogAction {
		go_to_shop,
		close_dialog,
	}
	/// <summary>
	/// Names the booster whose check button was clicked, for ToggleThisPower.
	/// </summary>
	private enum PowerType {
		redcape,
		timer,
		doublescore,
		doublecoin,
	}

	public enum FromScene {
		welcome_scene,
		score_scene
	}    
    /// <summary>
    /// This is static, so another scene can set it before loading this one and the value survives
    /// the load. Only the panel's close button reads it. Left at its default, close goes to
    /// "Welcome-scene".
    /// </summary>
    static public FromScene fromScene = FromScene.welcome_scene;

	/// <summary>
	/// Set together with dialogTitle, dialogText and dialogAction when an info or add button is
	/// clicked. It is read only while showDialog is true.
	/// </summary>
	private DialogType dialogType;
	private DialogAction dialogAction = DialogAction.close_dialog;

	private GameState.ResolutionType screenDPI;
	/// <summary>
	/// Stays 1 until Awake replaces it. Every pixel size and font size in OnGUI is multiplied by
	/// it.
	/// </summary>
	private float scaleFactor = 1;

	public Texture2D optionsBg;
	public Texture2D info;
	/// <summary>
	/// In each booster array, index 0 is drawn when the booster's STATUS_POWER key is nonzero and
	/// index 1 when it is 0.
	/// </summary>
	public Texture2D[] boosterRedCape;
	public Texture2D[] boosterTimer;
	public Texture2D[] boosterDoubleScore;
	public Texture2D[] boosterDoubleCoin;
	/// <summary>
	/// Index 0 is a selectable box that is not ticked, index 1 is a ticked box, and index 2 is a
	/// box that cannot be clicked.
	/// </summary>
	public Texture2D[] checkImage;
	public Texture2D closeImage;
	/// <summary>
	/// For both buttonOk and buttonAdd, index 1 is the resting image and index 0 is shown on hover
	/// and press.
	/// </summary>
	public Texture2D[] buttonOk;
	public Texture2D[] buttonAdd;

	/// <summary>
	/// Counts how many of the four checked flags are true. Only ToggleThisPower changes it. OnGUI
	/// compares it with the maximum to decide whether unticked boxes can still be clicked.
	/// </summary>
	private int powerCountSelected;
	/// <summary>
	/// Each flag is true while that booster is ticked. A true flag selects checkImage[1] and lets
	/// the box be unticked even when the count is at the maximum.
	/// </summary>
	private bool powerRedCapeChecked;
	private bool powerTimerChecked;
	private bool powerDoubleScoreChecked;
	private bool powerDoubleCoinChecked;

	public Texture2D dialogMask;
	public Texture2D dialogBox;

	/// <summary>
	/// While true, the panel's close, info, check and OK controls are drawn with GUI.DrawTexture
	/// instead of GUI.Button, so they ignore clicks. The dialog's own close and OK buttons are the
	/// ones that clear it.
	/// </summary>
	private bool showDialog;
	private string dialogTitle = "";
	private string dialogText = "";
	public Texture2D dialogRedcape;
	public Texture2D dialogTimer;
	public Texture2D dialogDoubleScore;
	public Texture2D dialogDoubleCoin;
    public Texture2D dialogRedCapeExtra;
	
	/// <summary>
	/// Resolution type and scale are read once here; every size in OnGUI is multiplied by
	/// scaleFactor, so a resolution change during this scene is not picked up.
	/// </summary>
	void Awake() {
		// Logs the stored red cape and double coin status values when the scene loads.
		Debug.Log("Red cape status " + PlayerPrefs.GetInt(KeyNames.STATUS_POWER_REDCAPE));
		Debug.Log("Double coin status " + PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLECOIN));
		screenDPI = GameState.GetResolutionType();
		scaleFactor = GameState.getScaleFactor(screenDPI);
	}
	
	// Use this for initialization
	void Start () {
		GameState.HideAdsHere();
		// Selections start empty each time the scene opens, in the count, the four check flags and
		// the stored use keys alike.
		powerCountSelected = 0;
		// All four USE_ keys go back to 0, and ToggleThisPower sets a key to 1 only when its
		// booster is ticked. A booster ticked on an earlier visit is therefore not stored as in
		// use unless it is ticked again.
		PlayerPrefs.SetInt(KeyNames.USE_REDCAPE, 0);
		PlayerPrefs.SetInt(KeyNames.USE_TIMER, 0);
		PlayerPrefs.SetInt(KeyNames.USE_DOUBLESCORE, 0);
		PlayerPrefs.SetInt(KeyNames.USE_DOUBLECOIN, 0);
	}
	
	void FixedUpdate() {
	}
	
	/// <summary>
	/// Lays out the whole screen from scratch on every GUI event, using Screen size and
	/// scaleFactor. Later draw calls paint over earlier ones, which is why the dialog block comes
	/// last. Several locals such as buttonWidth, buttonX and style are reused by one section after
	/// another, so each section must set them before use.
	/// </summary>
	void OnGUI() {
		
		// The panel takes 95 percent of the screen width, but no more than five booster widths
		// plus three gaps. Example: with scaleFactor 1 a booster is 66 wide, so the cap is
		// 5*66+3*3 = 339. An 800-pixel screen would give 760, which is cut to 339.
		float optionsWidth = Screen.width * 0.95f;
		float optionsHeight = Screen.height * .6f;
		float sep = 3;
		Vector2 buttonSize = GetTextureSize(TextureType.booster);
		float buttonWidth = buttonSize.x * scaleFactor;
		float buttonHeight = buttonSize.y * scaleFactor;
		// wButtons is the width of the four-column row, 4*66+9 = 273 at scale 1. On a 339-wide
		// panel that leaves (339-273)/2 = 33 pixels of margin on each side.
		float wButtons = buttonWidth * 4 + sep * 3;
		if(optionsWidth > buttonWidth * 5 + sep * 3) {
			optionsWidth = buttonWidth * 5 + sep * 3;
		}
		
		// The same instance is restyled before each control below, so the order of assignments
		// matters.
		GUIStyle style = new GUIStyle();
		style.hover.background = optionsBg;
		style.active.background = optionsBg;
		style.normal.background = optionsBg;
		
		// The panel is centred horizontally. Using 0.45 instead of 0.5 lifts it slightly. Example:
		// a 600-high screen gives optionsHeight 360 and y = 240*0.45 = 108.
		float x= (Screen.width-optionsWidth)*0.5f;
		float y = (Screen.height-optionsHeight)*.45f;	
		GUI.DrawTexture(new Rect(x, y, optionsWidth, optionsHeight), optionsBg);
		
		
		// Title
		GUIStyle styleText = new GUIStyle();
		styleText.alignment = TextAnchor.UpperCenter;
		styleText.font = (Font) Resources.Load("Font/cartoonist_kooky");
		styleText.normal.textColor = Color.black;
		styleText.hover.background = null;
		styleText.active.background = null;
		styleText.normal.background = null;
		styleText.fontSize = Mathf.FloorToInt(20 * scaleFactor);
		float labelX = x;
		float labelY = y + optionsHeight * 0.05f;
		float labelWidth = optionsWidth;
		float labelHeight;
		GUI.Label(new Rect(labelX, labelY, labelWidth, 0), "Select boosters", styleText);
		
		// Max
		styleText.fontSize = Mathf.FloorToInt(14 * scaleFactor);
		GUI.Label(new Rect(labelX, labelY + optionsHeight * 0.075f, labelWidth, 0), "Maximum 2", styleText);
		
		// From here on, styleText uses the second font in white at size 20, the style the
		// owned-count labels need.
		styleText.font = (Font) Resources.Load("Font/sharkformalfunnyness");
		styleText.normal.textColor = Color.white;
		styleText.fontSize = Mathf.FloorToInt(20 * scaleFactor);
		
		// Close
		buttonSize = GetTextureSize(TextureType.close);
		buttonWidth = buttonSize.x * scaleFactor;
		buttonHeight = buttonSize.y * scaleFactor;
		style.hover.background = closeImage;
		style.active.background = closeImage;
		style.normal.background = closeImage;
		// The close button's right edge sits half a button width inside the panel's right edge,
		// and the button sits half a button height below the panel's top.
		float buttonX = x + optionsWidth - buttonWidth * 1.5f;
		float buttonY = y + buttonHeight * 0.5f;
		
		if(showDialog) {
			GUI.DrawTexture(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), closeImage);
		}
		else if(GUI.Button(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), "", style)) 
        {
			// ScoreSceneController is told that the score scene is being entered from here before
			// it loads.
			if(fromScene == FromScene.score_scene) {
                ScoreSceneController.fromScene = ScoreSceneController.FromScene.select_booster;
				Application.LoadLevel ("score");
			}
			else {
				Application.LoadLevel ("Welcome-scene");
			}
		}
		
		// Red Cape
		sep = 3;
		// The booster size is fetched again because the close section replaced buttonWidth and
		// buttonHeight with the close button's size.
		buttonSize = GetTextureSize(TextureType.booster);
		buttonWidth = buttonSize.x * scaleFactor;
		buttonHeight = buttonSize.y * scaleFactor;
		// A status of 0 means locked, which shows the index 1 art.
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_REDCAPE) == 0) {
			style.hover.background = boosterRedCape[1];
			style.active.background = boosterRedCape[1];
			style.normal.background = boosterRedCape[1];
		}
		else {
			style.hover.background = boosterRedCape[0];
			style.active.background = boosterRedCape[0];
			style.normal.background = boosterRedCape[0];
		}
		// This is the left edge of the first column. Each later column moves right by sep plus
		// buttonWidth. All four columns share this buttonY, at 23 percent of the panel height.
		buttonX = x + (optionsWidth - wButtons) * 0.5f;
        buttonY = y + optionsHeight * .23f;
		// The booster art is only drawn, never made a button. Clicks on a column reach only its
		// info, add and check controls.
		GUI.DrawTexture(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), style.normal.background);
		
		// Info
		buttonSize = GetTextureSize(TextureType.info);
		// The info icon is centred on the column and straddles the art's top edge, rising half its
		// height above it. buttonSubY is computed only here, and the later columns reuse it with a
		// new X.
		float buttonSubWidth = buttonSize.x * scaleFactor;
		float buttonSubHeight = buttonSize.y * scaleFactor;
		float buttonSubX = buttonX + (buttonWidth - buttonSubWidth) * 0.5f;
		float buttonSubY = buttonY - buttonSubHeight * 0.5f;
		if(showDialog) {
			GUI.DrawTexture(new Rect(buttonSubX, buttonSubY, buttonSubWidth, buttonSubHeight), info);
		}
		else {
			style.hover.background = info;
			style.active.background = info;
			style.normal.background = info;
			if(GUI.Button(new Rect(buttonSubX, buttonSubY, buttonSubWidth, buttonSubHeight), "", style)) {
				dialogType = DialogType.redcape;
				dialogTitle = "Red Cape";
				dialogText = "Temporary immune to all harm and fly!";
				// The unlock hint is added for any status other than 1, so 0 gets it too.
				if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_REDCAPE) != 1) {
					dialogText += "\n(Achieve "+GameSetting.SCORE_TO_UNLOCK_RED_CAPE+" score to unlock!)";
				}
				dialogAction = DialogAction.close_dialog;
				showDialog = true;
			}
		}
		
		// Red cape unlock
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_REDCAPE) == 1) {
			if(PlayerPrefs.GetInt(KeyNames.COUNT_POWER_RED_CAPE) > 0) {
				labelX = buttonX;
				labelY = buttonY + buttonHeight * 0.7f;
				labelWidth = buttonWidth;
				labelHeight = buttonHeight * 0.3f;
				styleText.hover.background = null;
				styleText.active.background = null;
				styleText.normal.background = null;
				GUI.Label(new Rect(labelX, labelY, labelWidth, labelHeight), PlayerPrefs.GetInt(KeyNames.COUNT_POWER_RED_CAPE).ToString(), styleText);
			}
			else {
				// Button Add 
				buttonSize = GetTextureSize(TextureType.add);
				float addWidth = buttonSize.x * scaleFactor;
				float addHeight = buttonSize.y * scaleFactor;
				float addX = buttonX + (buttonWidth - addWidth) * 0.5f;
				float addY = buttonY + buttonHeight * .6f;
				// The add button is not gated by showDialog, so it stays a live GUI.Button even
				// while a dialog is open.
				style.hover.background = buttonAdd[0];
				style.active.background = buttonAdd[0];
				style.normal.background = buttonAdd[1];
				if(GUI.Button(new Rect(addX, addY, addWidth, addHeight), "", style)) {
					dialogType = DialogType.text;
					dialogTitle = "Purchase Booster";
					dialogText = "Head over to shop to purchase booster?";
					dialogAction = DialogAction.go_to_shop;
					showDialog = true;
				}
			}
		}
		
		// Check
		Vector2 buttonSmallSize = GetTextureSize(TextureType.check);
		float buttonSmallWidth = buttonSmallSize.x * scaleFactor;
		float buttonSmallHeight =  buttonSmallSize.y * scaleFactor;
		// The box is greyed with checkImage[2] when the booster is locked, when none are owned, or
		// when the maximum is reached and this booster is not ticked. Example: with a maximum of 2
		// and red cape and timer ticked, double score's box greys out while red cape and timer can
		// still be unticked, dropping the count to 1.
		if( PlayerPrefs.GetInt(KeyNames.STATUS_POWER_REDCAPE) == 0 || 
			( (powerCountSelected >= GameSetting.MAX_POWER_COUNT_IN_ONE_GAME && !powerRedCapeChecked) || 
			  (PlayerPrefs.GetInt(KeyNames.COUNT_POWER_RED_CAPE) <= 0))
		) {
			style.normal.background = checkImage[2];
			style.hover.background = checkImage[2];
			style.active.background = checkImage[2];
		}
		else {
			if(powerRedCapeChecked) {
				style.normal.background = checkImage[1];
				style.hover.background = checkImage[1];
				style.active.background = checkImage[1];
			}
			else {
				style.normal.background = checkImage[0];
				style.hover.background = checkImage[0];
				style.active.background = checkImage[0];
			}
		}
		
		float checkX = buttonX + buttonWidth * 0.5f - buttonSmallWidth * 0.5f;
		float checkY = buttonY + buttonHeight + buttonSmallHeight * 0.25f;
		
		if(showDialog) {
			GUI.DrawTexture(new Rect(checkX, checkY, buttonSmallWidth, buttonSmallHeight), style.normal.background);
		}
		else if(GUI.Button(new Rect(checkX, checkY, buttonSmallWidth, buttonSmallHeight), "", style)) {
			// The click handler repeats the same test, so clicking a greyed box does nothing. This
			// test and the texture test above must be kept identical.
			if( PlayerPrefs.GetInt(KeyNames.STATUS_POWER_REDCAPE) == 0 || 
				( (powerCountSelected >= GameSetting.MAX_POWER_COUNT_IN_ONE_GAME && !powerRedCapeChecked) ||
				  (PlayerPrefs.GetInt(KeyNames.COUNT_POWER_RED_CAPE) <= 0))
			) {}
			else {
				ToggleThisPower(PowerType.redcape);
			}
		}	
		
		// Time
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_TIMER) == 0) {
			style.hover.background = boosterTimer[1];
			style.active.background = boosterTimer[1];
			style.normal.background = boosterTimer[1];
		}
		else {
			style.hover.background = boosterTimer[0];
			style.active.background = boosterTimer[0];
			style.normal.background = boosterTimer[0];
		}
		// Moves one column to the right. buttonWidth still holds the booster width here because
		// the info and add sizes were kept in separate locals.
		buttonX = buttonX + sep + buttonWidth;
		GUI.DrawTexture(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), style.normal.background);
		
		// Info
		buttonSubX = buttonX + (buttonWidth - buttonSubWidth) * 0.5f;
		if(showDialog) {
			GUI.DrawTexture(new Rect(buttonSubX, buttonSubY, buttonSubWidth, buttonSubHeight), info);
		}
		else {
			style.hover.background = info;
			style.active.background = info;
			style.normal.background = info;
			if(GUI.Button(new Rect(buttonSubX, buttonSubY, buttonSubWidth, buttonSubHeight), "", style)) {
				dialogType = DialogType.timer;
				// The timer and double score info dialogs add no unlock hint, unlike red cape and
				// double coin.
				dialogTitle = "Phantom Clock";
				dialogText = "Temporary slow \ndown speed!";
				dialogAction = DialogAction.close_dialog;
				showDialog = true;
			}
		}
		
		// Timer unlock
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_TIMER) == 1) {
			
			if(PlayerPrefs.GetInt(KeyNames.COUNT_POWER_TIMER) > 0) {
				labelX = buttonX;
				labelY = buttonY + buttonHeight * 0.7f;
				labelWidth = buttonWidth;
				labelHeight = buttonHeight * 0.3f;
				styleText.hover.background = null;
				styleText.active.background = null;
				styleText.normal.background = null;
				GUI.Label(new Rect(labelX, labelY, labelWidth, labelHeight), PlayerPrefs.GetInt(KeyNames.COUNT_POWER_TIMER).ToString(), styleText);
			}
			else {
				// Button Add 
				buttonSize = GetTextureSize(TextureType.add);
				float addWidth = buttonSize.x * scaleFactor;
				float addHeight = buttonSize.y * scaleFactor;
				float addX = buttonX + (buttonWidth - addWidth) * 0.5f;
				float addY = buttonY + buttonHeight * .6f;
				style.hover.background = buttonAdd[0];
				style.active.background = buttonAdd[0];
				style.normal.background = buttonAdd[1];
				if(GUI.Button(new Rect(addX, addY, addWidth, addHeight), "", style)) {
					dialogType = DialogType.text;
					dialogTitle = "Purchase Booster";
					dialogText = "Head over to shop to purchase booster?";
					dialogAction = DialogAction.go_to_shop;
					showDialog = true;
				}
			}
		}
		
		// Check
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_TIMER)== 0 || 
			( 	(powerCountSelected >= GameSetting.MAX_POWER_COUNT_IN_ONE_GAME && !powerTimerChecked) || 
			  	(PlayerPrefs.GetInt(KeyNames.COUNT_POWER_TIMER) <= 0))
		) {
			style.normal.background = checkImage[2];
			style.hover.background = checkImage[2];
			style.active.background = checkImage[2];
		}
		else {
			if(powerTimerChecked) {
				style.normal.background = checkImage[1];
				style.hover.background = checkImage[1];
				style.active.background = checkImage[1];
			}
			else {
				style.normal.background = checkImage[0];
				style.hover.background = checkImage[0];
				style.active.background = checkImage[0];
			}
		}
		
		// checkX and checkY are recomputed for every column. checkY comes out the same each time,
		// and its last value also positions the OK button.
		checkX = buttonX + buttonWidth * 0.5f - buttonSmallWidth * 0.5f;
		checkY = buttonY + buttonHeight + buttonSmallHeight * 0.25f;
		if(showDialog) {
			GUI.DrawTexture(new Rect(checkX, checkY, buttonSmallWidth, buttonSmallHeight), style.normal.background);
		}
		else if(GUI.Button(new Rect(checkX, checkY, buttonSmallWidth, buttonSmallHeight), "", style)) {
			if( PlayerPrefs.GetInt(KeyNames.STATUS_POWER_TIMER) == 0 || 
				( (powerCountSelected >= GameSetting.MAX_POWER_COUNT_IN_ONE_GAME && !powerTimerChecked) ||
				  (PlayerPrefs.GetInt(KeyNames.COUNT_POWER_TIMER) <= 0))
			) {}
			else {
				ToggleThisPower(PowerType.timer);
			}
		}
		
		// Double score
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLESCORE) == 0) {
			style.hover.background = boosterDoubleScore[1];
			style.active.background = boosterDoubleScore[1];
			style.normal.background = boosterDoubleScore[1];
		}
		else {
			style.hover.background = boosterDoubleScore[0];
			style.active.background = boosterDoubleScore[0];
			style.normal.background = boosterDoubleScore[0];
		}
		buttonX = buttonX + sep + buttonWidth;
		GUI.DrawTexture(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), style.normal.background);
		
		// Info
		buttonSubX = buttonX + (buttonWidth - buttonSubWidth) * 0.5f;
		if(showDialog) {
			GUI.DrawTexture(new Rect(buttonSubX, buttonSubY, buttonSubWidth, buttonSubHeight), info);
		}
		else {
			style.hover.background = info;
			style.active.background = info;
			style.normal.background = info;
			if(GUI.Button(new Rect(buttonSubX, buttonSubY, buttonSubWidth, buttonSubHeight), "", style)) {
				dialogType = DialogType.doublescore;
				dialogTitle = "Double Score";
				dialogText = "Score acquired x2 temporarily!";
				dialogAction = DialogAction.close_dialog;
				showDialog = true;
			}
		}
		
		// Double score unlock
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLESCORE) == 1) {
			
			if(PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE) > 0) {
				labelX = buttonX;
				labelY = buttonY + buttonHeight * 0.7f;
				labelWidth = buttonWidth;
				labelHeight = buttonHeight * 0.3f;
				styleText.hover.background = null;
				styleText.active.background = null;
				styleText.normal.background = null;
				GUI.Label(new Rect(labelX, labelY, labelWidth, labelHeight), PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE).ToString(), styleText);
			}
			else {
				// Button Add 
				buttonSize = GetTextureSize(TextureType.add);
				float addWidth = buttonSize.x * scaleFactor;
				float addHeight = buttonSize.y * scaleFactor;
				float addX = buttonX + (buttonWidth - addWidth) * 0.5f;
				float addY = buttonY + buttonHeight * .6f;
				style.hover.background = buttonAdd[0];
				style.active.background = buttonAdd[0];
				style.normal.background = buttonAdd[1];
				if(GUI.Button(new Rect(addX, addY, addWidth, addHeight), "", style)) {
					dialogType = DialogType.text;
					dialogTitle = "Purchase Booster";
					dialogText = "Head over to shop to purchase booster?";
					dialogAction = DialogAction.go_to_shop;
					showDialog = true;
				}
			}
		}
		
		// Check
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLESCORE) == 0 || 
			( (powerCountSelected >= GameSetting.MAX_POWER_COUNT_IN_ONE_GAME && !powerDoubleScoreChecked) ||
			  (PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE) <= 0))
		) {
			style.normal.background = checkImage[2];
			style.hover.background = checkImage[2];
			style.active.background = checkImage[2];
		}
		else {
			if(powerDoubleScoreChecked) {
				style.normal.background = checkImage[1];
				style.hover.background = checkImage[1];
				style.active.background = checkImage[1];
			}
			else {
				style.normal.background = checkImage[0];
				style.hover.background = checkImage[0];
				style.active.background = checkImage[0];
			}
		}
		
		checkX = buttonX + buttonWidth * 0.5f - buttonSmallWidth * 0.5f;
		checkY = buttonY + buttonHeight + buttonSmallHeight * 0.25f;
		if(showDialog) {
			GUI.DrawTexture(new Rect(checkX, checkY, buttonSmallWidth, buttonSmallHeight), style.normal.background);
		}
		else if(GUI.Button(new Rect(checkX, checkY, buttonSmallWidth, buttonSmallHeight), "", style)) {
			if( PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLESCORE) == 0 || 
				( (powerCountSelected >= GameSetting.MAX_POWER_COUNT_IN_ONE_GAME && !powerDoubleScoreChecked) ||
				  (PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE) <= 0))
			) {}
			else {
				ToggleThisPower(PowerType.doublescore);
			}
		}
		
		// Double coin
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLECOIN) == 0) {
			style.hover.background = boosterDoubleCoin[1];
			style.active.background = boosterDoubleCoin[1];
			style.normal.background = boosterDoubleCoin[1];
		}
		else {
			style.hover.background = boosterDoubleCoin[0];
			style.active.background = boosterDoubleCoin[0];
			style.normal.background = boosterDoubleCoin[0];
		}
		buttonX = buttonX + sep + buttonWidth;
		GUI.DrawTexture(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), style.normal.background);
		
		// Info
		buttonSubX = buttonX + (buttonWidth - buttonSubWidth) * 0.5f;
		if(showDialog) {
			GUI.DrawTexture(new Rect(buttonSubX, buttonSubY, buttonSubWidth, buttonSubHeight), info);
		}
		else {
			style.hover.background = info;
			style.active.background = info;
			style.normal.background = info;
			if(GUI.Button(new Rect(buttonSubX, buttonSubY, buttonSubWidth, buttonSubHeight), "", style)) {
				dialogType = DialogType.doublecoin;
				dialogTitle = "Double Coin";
				dialogText = "Coin obtained x2 temporarily!";
				// As with red cape, a locked double coin adds the unlock score to the dialog text.
				if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLECOIN) != 1) {
					dialogText += "\n(Achieve "+GameSetting.SCORE_TO_UNLOCK_DOUBLE_COIN+" score to unlock!)";
				}
				dialogAction = DialogAction.close_dialog;
				showDialog = true;
			}
		}
		
		// Double coin unlock
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLECOIN) == 1) {
			
			if(PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_COIN) > 0) {
				labelX = buttonX;
				labelY = buttonY + buttonHeight * 0.7f;
				labelWidth = buttonWidth;
				labelHeight = buttonHeight * 0.3f;
				styleText.hover.background = null;
				styleText.active.background = null;
				styleText.normal.background = null;
				GUI.Label(new Rect(labelX, labelY, labelWidth, labelHeight), PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_COIN).ToString(), styleText);
			}
			else {
				// Button Add 
				buttonSize = GetTextureSize(TextureType.add);
				float addWidth = buttonSize.x * scaleFactor;
				float addHeight = buttonSize.y * scaleFactor;
				float addX = buttonX + (buttonWidth - addWidth) * 0.5f;
				float addY = buttonY + buttonHeight * .6f;
				style.hover.background = buttonAdd[0];
				style.active.background = buttonAdd[0];
				style.normal.background = buttonAdd[1];
				if(GUI.Button(new Rect(addX, addY, addWidth, addHeight), "", style)) {
					dialogType = DialogType.text;
					dialogTitle = "Purchase Booster";
					dialogText = "Head over to shop to purchase booster?";
					dialogAction = DialogAction.go_to_shop;
					showDialog = true;
				}
			}
		}
		
		// Check
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLECOIN) == 0 || 
			( (powerCountSelected >= GameSetting.MAX_POWER_COUNT_IN_ONE_GAME && !powerDoubleCoinChecked) || 
			  (PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_COIN) <= 0))
		) {
			style.normal.background = checkImage[2];
			style.hover.background = checkImage[2];
			style.active.background = checkImage[2];
		}
		else {
			if(powerDoubleCoinChecked) {
				style.normal.background = checkImage[1];
				style.hover.background = checkImage[1];
				style.active.background = checkImage[1];
			}
			else {
				style.normal.background = checkImage[0];
				style.hover.background = checkImage[0];
				style.active.background = checkImage[0];
			}
		}
		
		checkX = buttonX + buttonWidth * 0.5f - buttonSmallWidth * 0.5f;
		checkY = buttonY + buttonHeight + buttonSmallHeight * 0.25f;
		if(showDialog) {
			GUI.DrawTexture(new Rect(checkX, checkY, buttonSmallWidth, buttonSmallHeight), style.normal.background);
		}
		else if(GUI.Button(new Rect(checkX, checkY, buttonSmallWidth, buttonSmallHeight), "", style)) {
			if( PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLECOIN) == 0 || 
				( (powerCountSelected >= GameSetting.MAX_POWER_COUNT_IN_ONE_GAME && !powerDoubleCoinChecked) || 
				  (PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_COIN) <= 0))
			) {}
			else {
				ToggleThisPower(PowerType.doublecoin);
			}
		}
		
		// OK
		buttonSize = GetTextureSize(TextureType.ok);
		buttonWidth = buttonSize.x * scaleFactor;
		buttonHeight = buttonSize.y * scaleFactor;
		style.hover.background = buttonOk[0];
		style.active.background = buttonOk[0];
		style.normal.background = buttonOk[1];
		// The OK button is centred on the screen, and its top sits 1.25 of its own heights below
		// the top of the check boxes. The selections need no saving here because ToggleThisPower
		// has already written the USE_ keys.
		buttonX = Screen.width * 0.5f - buttonWidth * 0.5f;
		buttonY = checkY + buttonHeight * 1.25f;
		
		if(showDialog) {
			GUI.DrawTexture(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), style.normal.background);
		}
		else if(GUI.Button(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), "", style)) 
        {
			Application.LoadLevel ("scene-1");
		}
		
		// Dialog
		if(showDialog) {
			// Mask
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), dialogMask);
			
			// Box
			float dialogWidth = optionsWidth;
			float dialogHeight = optionsHeight;
			float dialogX = x;
			float dialogY = y;
			GUI.DrawTexture(new Rect(dialogX, dialogY, dialogWidth, dialogHeight), dialogBox);
			
			// Close
			buttonSize = GetTextureSize(TextureType.close);
			buttonWidth = buttonSize.x * scaleFactor;
			buttonHeight = buttonSize.y * scaleFactor;
			style.hover.background = closeImage;
			style.active.background = closeImage;
			style.normal.background = closeImage;
			// The dialog's close button sits 0.2 of its width inside the box's right edge. It
			// always just hides the dialog, so a go_to_shop dialog can be dismissed without
			// leaving the scene.
			buttonX = dialogX + dialogWidth - buttonWidth * 1.2f;
			buttonY = dialogY + buttonHeight * 0.2f;
			if(GUI.Button(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), "", style)) {
				showDialog = false;
			}
			
			// Text 
			if(dialogType == DialogType.text) {
				labelX = dialogX;
				labelY = dialogY + dialogHeight * 0.15f;
				labelWidth = dialogWidth;
				labelHeight = dialogHeight * 0.2f;
				styleText.normal.textColor = Color.black;
				styleText.fontSize = Mathf.FloorToInt(32 * scaleFactor);
				styleText.alignment = TextAnchor.UpperCenter;
				styleText.hover.background =  null;
				styleText.active.background = null;
				styleText.normal.background = null;
				GUI.Label(new Rect(labelX, labelY, labelWidth, labelHeight), dialogTitle, styleText);
			}
			
			// Image
			else {
				// dialogRedcape is the fallback, and the redcape case only needs to set the size.
				// The switch covers every non-text DialogType, so buttonSize is always a picture
				// size after it.
				Texture2D textureDialog = dialogRedcape;
				switch(dialogType) {
					case DialogType.redcape: 
						buttonSize = GetTextureSize(TextureType.dialog_redcape);
						break;
					case DialogType.timer: 
						textureDialog = dialogTimer; 
						buttonSize = GetTextureSize(TextureType.dialog_timer); 
						break;
					case DialogType.doublescore: 
						textureDialog = dialogDoubleScore; 
						buttonSize = GetTextureSize(TextureType.dialog_doublescore); 
						break;
					case DialogType.doublecoin: 
						textureDialog = dialogDoubleCoin; 
						buttonSize = GetTextureSize(TextureType.dialog_doublecoin); 
						break;
				}
				buttonWidth = buttonSize.x * scaleFactor;
				buttonHeight = buttonSize.y * scaleFactor;
				
				if(dialogType == DialogType.redcape) {
					buttonX = dialogX + dialogWidth * 0.075f;
					buttonY = dialogY + dialogHeight * 0.1f;
					GUI.DrawTexture(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), textureDialog);
					
					// The text starts 1.5 picture widths past the picture and ends at 92.5 percent
					// of the dialog width. That mirrors the picture's 7.5 percent left margin:
					// .075 + 1.5bw + (.85 - 1.5bw) = .925.
					labelX = buttonX + buttonWidth * 1.5f;
					labelY = buttonY;
					labelWidth = dialogWidth * 0.85f - buttonWidth * 1.5f;
					labelHeight = buttonHeight;
					styleText.normal.textColor = Color.black;
					styleText.fontSize = Mathf.FloorToInt(24 * scaleFactor);
					styleText.alignment = TextAnchor.UpperLeft;
					// wordWrap stays set on styleText after this label.
					styleText.wordWrap = true;
					styleText.hover.background =  null;
					styleText.active.background = null;
					styleText.normal.background = null;
					GUI.Label(new Rect(labelX, labelY, labelWidth, labelHeight), dialogText, styleText);	
				}
				else {
					// The other booster pictures are centred on the screen near the top of the
					// box. Their text is drawn in the lower section instead.
					buttonX = Screen.width * 0.5f - buttonWidth * 0.5f;
					buttonY = dialogY + dialogHeight * 0.1f;
					GUI.DrawTexture(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), textureDialog);
				}
			}
			
			// Dialog red cape extra info
			if(dialogType == DialogType.redcape) {
				// The extra image's scaled size is reduced to 90 percent of the dialog width if
				// wider, keeping its aspect ratio. Example: at scale 1 on a 339-wide dialog, the
				// 555 width becomes 305.1 and the height becomes 184*305.1/555, about 101.
				buttonSize = GetTextureSize(TextureType.dialog_redcape_extra);
				buttonWidth = buttonSize.x * scaleFactor;
				buttonHeight = buttonSize.y * scaleFactor;
                if(buttonWidth > dialogWidth * 0.9f) {
                    float maxWidth = dialogWidth * 0.9f;
                    buttonHeight *= maxWidth / buttonWidth;
                    buttonWidth = maxWidth;
                }
				buttonX = Screen.width * 0.5f - buttonWidth * 0.5f;
				buttonY = dialogY + dialogHeight * 0.4f;
				GUI.DrawTexture(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), dialogRedCapeExtra);
			}
			// Text info
			else {
				// For every dialog type except redcape, including text, dialogText is centred in
				// an 85-percent-wide, word-wrapped area that starts 40 percent down the box.
				labelY = dialogY + dialogHeight * 0.4f;
				labelWidth = dialogWidth * 0.85f;
				labelX = dialogX + (dialogWidth - labelWidth) * 0.5f;
				labelHeight = dialogHeight * 0.4f;
				styleText.normal.textColor = Color.black;
				styleText.hover.background =  null;
				styleText.active.background = null;
				styleText.normal.background = null;
				styleText.alignment = TextAnchor.UpperCenter;
				styleText.fontSize = Mathf.FloorToInt(24 * scaleFactor);
				styleText.wordWrap = true;
				GUI.Label(new Rect(labelX, labelY, labelWidth, labelHeight), dialogText, styleText);
			}
			
			// Button ok
			buttonSize = GetTextureSize(TextureType.ok);
			buttonWidth = buttonSize.x * scaleFactor;
			buttonHeight = buttonSize.y * scaleFactor;
			style.hover.background = buttonOk[0];
			style.active.background = buttonOk[0];
			style.normal.background = buttonOk[1];
			buttonX = Screen.width * 0.5f - buttonWidth * 0.5f;
			// The dialog's OK button sits two of its own heights above the box's bottom edge. What
			// it does depends on dialogAction.
			buttonY = dialogY + dialogHeight - buttonHeight * 2;
			if(GUI.Button(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), "", style)) {
				switch(dialogAction) {
					case DialogAction.close_dialog: showDialog = false; break;
					case DialogAction.go_to_shop: Application.LoadLevel("shop"); break;
				}
			}
		}
	}

	/// <summary>
	/// Flips one booster's ticked flag, moves powerCountSelected by one in the same direction, and
	/// stores 1 or 0 in that booster's USE_ key. The method does not check the maximum or
	/// availability; OnGUI does that before calling it. The count matches the number of true flags
	/// only because the flags start false and nothing else changes them.
	/// </summary>
	private void ToggleThisPower(PowerType power) {
		switch(power) {
			case PowerType.redcape: 			
				powerRedCapeChecked = !powerRedCapeChecked;
				if(powerRedCapeChecked) {
					powerCountSelected += 1;
					PlayerPrefs.SetInt(KeyNames.USE_REDCAPE, 1);
				}
				else {
					powerCountSelected -= 1;
					PlayerPrefs.SetInt(KeyNames.USE_REDCAPE, 0);
				}
				break;
			case PowerType.timer: 		
				powerTimerChecked = !powerTimerChecked; 
				if(powerTimerChecked) {
					powerCountSelected += 1;
					PlayerPrefs.SetInt(KeyNames.USE_TIMER, 1);
				}
				else {
					powerCountSelected -= 1;
					PlayerPrefs.SetInt(KeyNames.USE_TIMER, 0);
				}
				break;

			case PowerType.doublescore: 
				powerDoubleScoreChecked = !powerDoubleScoreChecked; 
				if(powerDoubleScoreChecked) {
					powerCountSelected += 1;
					PlayerPrefs.SetInt(KeyNames.USE_DOUBLESCORE, 1);
				}
				else {
					powerCountSelected -= 1;
					PlayerPrefs.SetInt(KeyNames.USE_DOUBLESCORE, 0);
				}
				break;

			case PowerType.doublecoin: 
				powerDoubleCoinChecked = !powerDoubleCoinChecked; 
				if(powerDoubleCoinChecked) {
					powerCountSelected += 1;
					PlayerPrefs.SetInt(KeyNames.USE_DOUBLECOIN, 1);
				}
				else {
					powerCountSelected -= 1;
					PlayerPrefs.SetInt(KeyNames.USE_DOUBLECOIN, 0);
				}
				break;
		}
	}
}
