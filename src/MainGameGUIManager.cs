using UnityEngine;

/// <summary>
/// The game scene's GUI: the boosters used at the start of a run, pause, the score and coin total
/// during play, and the end of a run, where diamonds can buy a revive.
/// </summary>
public class MainGameGUIManager : MonoBehaviour {

	public static MainGameGUIManager current;

	/// <summary>
	/// Static, so they outlive a level; a run starts with them off.
	/// </summary>
	public static bool useRedCape;
	public static bool useTimer;
	public static bool useDoubleScore;
	public static bool useDoubleCoin;

	public GUITexture coinIcon;
	public Texture2D resumeButton;
	public Texture2D[] buttonOk;
	public Texture2D closeImage;
	public Texture2D dialogMask;
	public Texture2D dialogBox;

	private float scaleFactor = 1f;
	private bool paused;
	private bool showDialog;
	/// <summary>
	/// Diamonds for the next revive: 1 for the first of a run, then twice the last.
	/// </summary>
	private int reviveCost = 1;
	private float speedBeforeRedCape;

	void Awake () {
		current = this;
		useRedCape = false;
		useTimer = false;
		useDoubleScore = false;
		useDoubleCoin = false;
	}

	void Start () {
		scaleFactor = GameState.getScaleFactor(GameState.GetResolutionType());

		if (UsePower(KeyNames.USE_REDCAPE, KeyNames.COUNT_POWER_RED_CAPE)) {
			speedBeforeRedCape = CameraScrollContinuously.GetCameraSpeed();
			CameraScrollContinuously.SetCameraSpeedForRedCape(GameSetting.SPEED_LEVEL_4);
			useRedCape = true;
			Invoke("EndRedCape", GameSetting.POWER_TIME_PER_USE);
		}
		if (UsePower(KeyNames.USE_TIMER, KeyNames.COUNT_POWER_TIMER)) {
			// Slow down speed: set before useTimer, which blocks SetCameraSpeed.
			if (CameraScrollContinuously.GetCameraSpeed() > GameSetting.MIN_SPEED) {
				CameraScrollContinuously.SetCameraSpeed(GameSetting.MIN_SPEED);
			}
			useTimer = true;
			Invoke("EndTimer", GameSetting.POWER_TIME_PER_USE);
		}
		if (UsePower(KeyNames.USE_DOUBLESCORE, KeyNames.COUNT_POWER_DOUBLE_SCORE)) {
			useDoubleScore = true;
			Invoke("EndDoubleScore", GameSetting.POWER_TIME_PER_USE);
		}
		if (UsePower(KeyNames.USE_DOUBLECOIN, KeyNames.COUNT_POWER_DOUBLE_COIN)) {
			useDoubleCoin = true;
			Invoke("EndDoubleCoin", GameSetting.POWER_TIME_PER_USE);
		}
	}

	/// <summary>
	/// Uses one booster checked on the booster screen, if one is owned.
	/// </summary>
	private bool UsePower (string useKey, string countKey) {
		if (PlayerPrefs.GetInt(useKey) != 1 || PlayerPrefs.GetInt(countKey) <= 0) {
			return false;
		}
		PlayerPrefs.SetInt(countKey, PlayerPrefs.GetInt(countKey) - 1);
		PlayerPrefs.SetInt(useKey, 0);
		return true;
	}

	void EndRedCape () {
		useRedCape = false;
		CameraScrollContinuously.SetCameraSpeedForRedCape(speedBeforeRedCape);
	}

	void EndTimer () {
		useTimer = false;
	}

	void EndDoubleScore () {
		useDoubleScore = false;
	}

	void EndDoubleCoin () {
		useDoubleCoin = false;
	}

	void PauseGame () {
		Time.timeScale = 0;
		paused = true;
	}

	/// <summary>
	/// RobotController.Die hands the end of the run over here, with time stopped.
	/// </summary>
	void RobotDied () {
		if (reviveCost <= GameSetting.MAX_DIAMOND_COUNT_TO_REVIVE && PlayerPrefs.GetInt(KeyNames.SUM_DIAMOND) >= reviveCost) {
			showDialog = true;
		} else {
			EndRun();
		}
	}

	void Revive () {
		PlayerPrefs.SetInt(KeyNames.SUM_DIAMOND, PlayerPrefs.GetInt(KeyNames.SUM_DIAMOND) - reviveCost);
		reviveCost *= 2;
		showDialog = false;

		// The stones are laid again from low in the view, and the robot stands on the first.
		Camera cam = Camera.main;
		Vector3 position = cam.transform.position;
		position.x = 0;
		position.y -= cam.orthographicSize * 0.8f;
		position.z = 0;
		StoneGenerator.current.SendMessage("RearrangeAllStones", position);

		// The camera starts again at speedStart on the next jump.
		CameraScrollContinuously.SetCameraSpeedForRedCape(0);
		Time.timeScale = 1;
	}

	void EndRun () {
		showDialog = false;
		int score = (int) GameState.playerScore;
		if (score >= GameSetting.SCORE_TO_UNLOCK_RED_CAPE) {
			PlayerPrefs.SetInt(KeyNames.STATUS_POWER_REDCAPE, 1);
		}
		if (score >= GameSetting.SCORE_TO_UNLOCK_DOUBLE_COIN) {
			PlayerPrefs.SetInt(KeyNames.STATUS_POWER_DOUBLECOIN, 1);
		}
		ScoreSceneController.fromScene = ScoreSceneController.FromScene.game_over;
		Time.timeScale = 1;
		Application.LoadLevel("score");
	}

	void OnGUI () {
		GUIStyle style = new GUIStyle();
		style.font = Resources.Load("Font/sharkformalfunnyness") as Font;
		style.normal.textColor = Color.white;
		style.fontSize = Mathf.FloorToInt(24 * scaleFactor);
		style.alignment = TextAnchor.UpperCenter;
		style.hover.background = null;
		style.active.background = null;
		style.normal.background = null;

		// Score
		GUI.Label(new Rect(0, 10 * scaleFactor, Screen.width, 0), ((int) GameState.playerScore).ToString(), style);

		// Coin total beside the Coin icon, whose inset counts from the bottom left of the screen.
		Rect icon = coinIcon.pixelInset;
		style.alignment = TextAnchor.MiddleLeft;
		GUI.Label(new Rect(icon.x + icon.width * 1.2f, Screen.height - icon.y - icon.height, Screen.width * 0.5f, icon.height),
			PlayerPrefs.GetInt(KeyNames.SUM_COIN).ToString(), style);

		if (paused) {
			float width = 116 * scaleFactor;
			float height = 42 * scaleFactor;
			style.alignment = TextAnchor.MiddleCenter;
			style.hover.background = resumeButton;
			style.active.background = resumeButton;
			style.normal.background = resumeButton;
			if (GUI.Button(new Rect(Screen.width * 0.5f - width * 0.5f, Screen.height * 0.5f - height * 0.5f, width, height), "RESUME", style)) {
				paused = false;
				Time.timeScale = 1;
			}
		}

		if (showDialog) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), dialogMask);

			float dialogWidth = 430 * scaleFactor;
			float dialogHeight = 287 * scaleFactor;
			if (dialogWidth > Screen.width * 0.8f) {
				dialogHeight *= Screen.width * 0.8f / dialogWidth;
				dialogWidth = Screen.width * 0.8f;
			}
			float x = Screen.width * 0.5f - dialogWidth * 0.5f;
			float y = Screen.height * 0.4f - dialogHeight * 0.5f;
			GUI.DrawTexture(new Rect(x, y, dialogWidth, dialogHeight), dialogBox);

			// Close ends the run.
			float closeSize = 32 * scaleFactor;
			style.hover.background = closeImage;
			style.active.background = closeImage;
			style.normal.background = closeImage;
			if (GUI.Button(new Rect(x + dialogWidth - closeSize * 1.2f, y + closeSize * 0.2f, closeSize, closeSize), string.Empty, style)) {
				EndRun();
			}

			style.hover.background = null;
			style.active.background = null;
			style.normal.background = null;
			style.normal.textColor = Color.black;
			style.alignment = TextAnchor.UpperCenter;
			style.fontSize = Mathf.FloorToInt(30 * scaleFactor);
			GUI.Label(new Rect(x, y + dialogHeight * 0.175f, dialogWidth, dialogHeight * 0.2f), "Revive?", style);
			style.fontSize = Mathf.FloorToInt(22 * scaleFactor);
			style.wordWrap = true;
			GUI.Label(new Rect(x + dialogWidth * 0.075f, y + dialogHeight * 0.45f, dialogWidth * 0.85f, dialogHeight * 0.4f),
				"Use " + reviveCost + " diamond to go on climbing", style);

			float okWidth = 116 * scaleFactor;
			float okHeight = 42 * scaleFactor;
			style.hover.background = buttonOk[0];
			style.active.background = buttonOk[0];
			style.normal.background = buttonOk[1];
			if (GUI.Button(new Rect(Screen.width * 0.5f - okWidth * 0.5f, y + dialogHeight - okHeight * 1.3f, okWidth, okHeight), string.Empty, style)) {
				Revive();
			}
		}
	}
}
