/*
 * Tests the in-game GUI and boosters of scene-1 through the stub engine. This covers boosters
 * chosen in PlayerPrefs before the first step, pause and resume, the score and coin labels, the
 * revive dialog and the end of a run. Kill lifts the main camera 20 units and steps once, which
 * the tests expect the game to treat as a death. Static fields such as GameState.playerScore and
 * the MainGameGUIManager flags are set and read directly between steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainGameGUIManagerTests
{
	static void Kill()
	{
		Camera.main.transform.position = Camera.main.transform.position + new Vector3(0, 20, 0);
		Engine.Step();
	}

	[Fact]
	public void CheckedOwnedBoosterIsUsedAtTheStartAndEndsAfterItsTime()
	{
		Play.Load("scene-1");
		// Preferences are set after Load but before the first Step. Load only runs Awake, and
		// Start runs in that step.
		PlayerPrefs.SetInt(KeyNames.USE_DOUBLESCORE, 1);
		PlayerPrefs.SetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE, 2);
		PlayerPrefs.SetInt(KeyNames.USE_DOUBLECOIN, 1);
		Engine.Step();
		Assert.True(MainGameGUIManager.useDoubleScore);
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE));
		Assert.Equal(0, PlayerPrefs.GetInt(KeyNames.USE_DOUBLESCORE));
		// Checked but none owned: not used.
		Assert.False(MainGameGUIManager.useDoubleCoin);

		Engine.Run(GameSetting.POWER_TIME_PER_USE - 2);
		Play.All<NormalStoneController>().OrderBy(s => s.transform.position.y).First().SendMessage("OnMouseDown");
		// The runs add up to POWER_TIME_PER_USE minus 0.5 s for the score check. The next 0.6 s
		// puts the last check 0.1 s past the booster's time.
		Engine.Run(1.5f);
		Assert.Equal(7f, GameState.playerScore);
		Engine.Run(0.6f);
		Assert.False(MainGameGUIManager.useDoubleScore);
	}

	[Fact]
	public void RedCapeRunsTheCameraFasterAndTimerHoldsItSlow()
	{
		Play.Load("scene-1");
		PlayerPrefs.SetInt(KeyNames.USE_REDCAPE, 1);
		PlayerPrefs.SetInt(KeyNames.COUNT_POWER_RED_CAPE, 1);
		Engine.Step();
		Assert.True(Play.Robot.IsUsingRedCape());
		Assert.Equal(GameSetting.SPEED_LEVEL_4, CameraScrollContinuously.GetCameraSpeed());
		CameraScrollContinuously.SetCameraSpeed(GameSetting.SPEED_LEVEL_1);
		Assert.Equal(GameSetting.SPEED_LEVEL_4, CameraScrollContinuously.GetCameraSpeed());
		Engine.Run(GameSetting.POWER_TIME_PER_USE);
		Assert.False(MainGameGUIManager.useRedCape);
		Assert.Equal(0f, CameraScrollContinuously.GetCameraSpeed());

		Play.Load("scene-1");
		PlayerPrefs.SetInt(KeyNames.USE_TIMER, 1);
		PlayerPrefs.SetInt(KeyNames.COUNT_POWER_TIMER, 1);
		Engine.Step();
		Assert.True(MainGameGUIManager.useTimer);
		CameraScrollContinuously.SetCameraSpeed(GameSetting.SPEED_LEVEL_3);
		Assert.Equal(0f, CameraScrollContinuously.GetCameraSpeed());
		Engine.Run(GameSetting.POWER_TIME_PER_USE);
		Assert.False(MainGameGUIManager.useTimer);
	}

	[Fact]
	public void PauseButtonStopsTimeAndTheResumeButtonRestartsIt()
	{
		Play.Load("scene-1");
		Engine.Step();
		PauseButtonController pause = Play.All<PauseButtonController>().Single();
		pause.SendMessage("OnMouseDown");
		Assert.Equal(0f, Time.timeScale);
		// With timeScale 0, a step still runs Update and OnGUI but no FixedUpdate, and time does
		// not advance, so the pause menu gets drawn for the click to hit.
		Engine.Step();
		Play.Click("RESUME");
		Assert.Equal(1f, Time.timeScale);
		Engine.Step();
		// GUI.drawn holds only the last step's drawing, so an empty match means the menu was not
		// drawn again.
		Assert.Empty(Play.Drawn("RESUME"));
	}

	[Fact]
	public void DuringPlayTheScoreAndTheCoinTotalShow()
	{
		Play.Load("scene-1");
		PlayerPrefs.SetInt(KeyNames.SUM_COIN, 42);
		GameState.playerScore = 17.5f;
		Engine.Step();
		// Set again after the first step so the second step's OnGUI reads 17.5 whatever the first
		// step did to it.
		GameState.playerScore = 17.5f;
		Engine.Step();
		Assert.True(Play.Shows("17"));
		Rect coins = Play.Drawn("42").Single().rect;
		Rect icon = GameObject.FindObjectsOfType<GUIElementPLacementController>().Single().guiTexture.pixelInset;
		// The coin total is expected right of the coin icon's pixel inset and within the top 100
		// GUI pixels, whose origin is top left.
		Assert.True(coins.x > icon.x + icon.width && coins.y < 100);
	}

	[Fact]
	public void ReviveCostsDoublingDiamondsAndReLaysTheStonesWithTheRobotOnTheFirst()
	{
		Play.Load("scene-1");
		PlayerPrefs.SetInt(KeyNames.SUM_DIAMOND, 3);
		Engine.Step();
		Kill();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Shows("Revive?"));

		Play.Click("buttonOk[1]");
		Assert.Equal(2, PlayerPrefs.GetInt(KeyNames.SUM_DIAMOND));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, CameraScrollContinuously.GetCameraSpeed());
		NormalStoneController first = Play.All<NormalStoneController>().OrderBy(s => s.transform.position.y).First();
		Assert.Equal(10, Play.All<NormalStoneController>().Length);
		Vector3 top = first.transform.position + new Vector3(0, first.renderer.bounds.size.y, 0);
		// The robot is expected to stand on the lowest stone: at the stone's position plus its
		// renderer height, within the Vector3 tolerance.
		Assert.True(top == Play.Robot.transform.position);
		Assert.True(RobotController.IsGrounded());

		Engine.Step();
		Kill();
		Play.Click("buttonOk[1]");
		Engine.Step();
		// Revives cost 1 then 2 diamonds: 3 - 1 = 2, then 2 - 2 = 0. The third death therefore has
		// no revive and loads the score level.
		Assert.Equal(0, PlayerPrefs.GetInt(KeyNames.SUM_DIAMOND));
		Kill();
		Assert.Equal("score", Application.loadedLevelName);
	}

	[Fact]
	public void RunEndUnlocksBoostersByScoreAndLoadsTheScoreScreen()
	{
		Play.Load("scene-1");
		PlayerPrefs.SetInt(KeyNames.SUM_DIAMOND, 1);
		// Set beforehand so the test can see the run's end change it to game_over.
		ScoreSceneController.fromScene = ScoreSceneController.FromScene.select_booster;
		Engine.Step();
		GameState.playerScore = GameSetting.SCORE_TO_UNLOCK_DOUBLE_COIN;
		Kill();
		// Close on the revive dialog ends the run.
		Play.Click("closeImage");
		Assert.Equal("score", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLECOIN));
		Assert.Equal(0, PlayerPrefs.GetInt(KeyNames.STATUS_POWER_REDCAPE));
		Assert.Equal(ScoreSceneController.FromScene.game_over, ScoreSceneController.fromScene);

		Play.Load("scene-1");
		Engine.Step();
		GameState.playerScore = GameSetting.SCORE_TO_UNLOCK_RED_CAPE;
		Kill();
		Assert.Equal(1, PlayerPrefs.GetInt(KeyNames.STATUS_POWER_REDCAPE));
	}
}
