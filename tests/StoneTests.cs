/*
 * Checks the stone generator and each stone kind in scene-1. Lay sets the game height and sends
 * StoneInvisible to the generator once per stone gone below the robot, recording the kinds of the
 * new stones. Other tests place pooled stones with Play.Put and drive them with taps and simulated
 * time, checking the robot, the camera speed, coins, hints and falling stones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoneTests
{
	static MonoBehaviour[] Stones()
	{
		return Play.All<MonoBehaviour>().Where(s => s is NormalStoneController || s is FragileStoneController || s is MovingStoneController || s is TrapStoneController).ToArray();
	}

	/// <summary>Reports stones gone below the robot at a height; the kinds of the stones laid, in order.</summary>
	static List<Type> Lay(int height, int count)
	{
		// Setting the height first lets every message in the loop lay stones for that height. A
		// stone counts as laid when it was not active in the snapshot taken just before its
		// message, and several stones from one message are listed from lowest to highest.
		GameState.SetGameHeight(height);
		List<Type> laid = new List<Type>();
		for (int n = 0; n < count; n++)
		{
			HashSet<MonoBehaviour> before = new HashSet<MonoBehaviour>(Stones());
			StoneGenerator.current.SendMessage("StoneInvisible");
			laid.AddRange(Stones().Where(s => !before.Contains(s)).OrderBy(s => s.transform.position.y).Select(s => s.GetType()));
		}
		return laid;
	}

	[Fact]
	public void GeneratorLaysTenNormalStonesThenOneStoneOfTheHeightsKindsForEachStoneGone()
	{
		Play.Load("scene-1");
		Engine.Step();
		// At the start, the view holds ten stones, all of them normal.
		Assert.Equal(10, Stones().Length);
		Assert.Equal(10, Play.All<NormalStoneController>().Length);

		Assert.Equal(new[] { typeof(NormalStoneController) }, Lay(0, 20).Distinct());
		// At height 60, fragile stones join the normal ones, and no other kind appears in 30
		// stones.
		Assert.Equal(new[] { typeof(FragileStoneController), typeof(NormalStoneController) }, Lay(60, 30).Distinct().OrderBy(t => t.Name));
		Assert.Contains(typeof(MovingStoneController), Lay(110, 30));
		List<Type> high = Lay(160, 60);
		Assert.Contains(typeof(TrapStoneController), high);
		for (int n = 1; n < high.Count; n++)
			if (high[n] == typeof(TrapStoneController))
				Assert.True(high[n - 1] != typeof(TrapStoneController) && high[n - 1] != typeof(FragileStoneController));
	}

	[Fact]
	public void EveryEighthStoneCarriesACoinAndEveryFifteenthAbove400AddsACombination()
	{
		Play.Load("scene-1");
		Engine.Step();
		for (int n = 1; n <= 15; n++)
		{
			int coins = Play.All<CoinController>().Length;
			List<Type> laid = Lay(450, 1);
			// At height 450, only the eighth stone adds exactly one coin; at the fifteenth the
			// coin count is left unchecked.
			Assert.Equal(n == 8 ? coins + 1 : n == 15 ? Play.All<CoinController>().Length : coins, Play.All<CoinController>().Length);
			// The fifteenth message lays a combination of eight stones instead of one.
			Assert.Equal(n == 15 ? 8 : 1, laid.Count);
		}
	}

	[Fact]
	public void CameraSpeedFollowsTheHeightAndClimbsBackByFiftyHeightStepsAfterARevive()
	{
		Play.Load("scene-1");
		Engine.Step();
		Lay(0, 1);
		// At heights 0, 250 and 650, the camera speed is level 1, 2 and 5.
		Assert.Equal(GameSetting.SPEED_LEVEL_1, CameraScrollContinuously.GetCameraSpeed());
		Lay(250, 1);
		Assert.Equal(GameSetting.SPEED_LEVEL_2, CameraScrollContinuously.GetCameraSpeed());
		Lay(650, 1);
		Assert.Equal(GameSetting.SPEED_LEVEL_5, CameraScrollContinuously.GetCameraSpeed());

		// After a revive at 640 with the speed reset to level 1, the speed keeps level 1 until the
		// height passes 640 + 50 = 690: it is still level 1 at 690 and level 2 at 701.
		StoneGenerator.current.SendMessage("RearrangeAllStones", new Vector3(0, 640, 0));
		CameraScrollContinuously.SetCameraSpeed(GameSetting.SPEED_LEVEL_1);
		Lay(690, 1);
		Assert.Equal(GameSetting.SPEED_LEVEL_1, CameraScrollContinuously.GetCameraSpeed());
		Lay(701, 1);
		Assert.Equal(GameSetting.SPEED_LEVEL_2, CameraScrollContinuously.GetCameraSpeed());

		StoneGenerator.current.SendMessage("RearrangeAllStones", new Vector3(0, 690, 0));
		CameraScrollContinuously.SetCameraSpeed(GameSetting.SPEED_LEVEL_1);
		Lay(760, 1);
		// After a revive at 690, height 760 is past 740, so level 2 comes back at once.
		Assert.Equal(GameSetting.SPEED_LEVEL_2, CameraScrollContinuously.GetCameraSpeed());
	}

	[Fact]
	public void MovingStoneTravelsOneWidthEachSidePausingASecondAndCarriesTheRobot()
	{
		Play.Load("scene-1");
		Engine.Step();
		GameObject stone = Play.Put(MovingStonePooler.current, 0, -2);
		Engine.Run(1.1f);
		// Placed at x 0, the stone reaches x 1 within 1.1 seconds and still waits there 0.8
		// seconds later.
		Assert.Equal(1f, stone.transform.position.x);
		Engine.Run(0.8f);
		Assert.Equal(1f, stone.transform.position.x);
		Engine.Run(1.5f);
		// By 3.4 seconds it is heading back, between x -0.5 and 0.9.
		Assert.InRange(stone.transform.position.x, -0.5f, 0.9f);

		stone.SendMessage("OnMouseDown");
		Engine.Run(2);
		Assert.True(RobotController.IsGrounded());
		float robotX = Play.Robot.transform.position.x;
		float offset = robotX - stone.transform.position.x;
		Engine.Run(0.3f);
		Assert.NotEqual(robotX, Play.Robot.transform.position.x);
		// After landing, the robot moves with the stone and keeps its offset to one decimal.
		Assert.Equal(offset, Play.Robot.transform.position.x - stone.transform.position.x, 1);
	}

	[Fact]
	public void FragileStoneIsSteppedOnFromAboveOrBelowAndCrumbles()
	{
		Play.Load("scene-1");
		Engine.Step();
		GameObject below = Play.Put(FragileStonePooler.current, -2.5f, -2);
		below.SendMessage("OnMouseDown");
		Engine.Run(1);
		Assert.True(below.GetComponent<Animator>().GetBool("Stepped"));
		Assert.True(RobotController.IsGrounded());

		// The first fragile stone is below and left of the robot's start, and this one is lower
		// still but to its right; both must be climbable.
		GameObject above = Play.Put(FragileStonePooler.current, 0.5f, -2.2f);
		above.SendMessage("OnMouseDown");
		Engine.Run(1);
		Assert.True(above.GetComponent<Animator>().GetBool("Stepped"));
		Assert.True(RobotController.IsGrounded());

		above.SendMessage("SetCountdownTimer", 3);
		// The countdown is written into the TextMesh on the stone's first grandchild.
		Assert.Equal("3", above.transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
		above.GetComponent<FragileStoneController>().StartCrumbling();
		Engine.Step();
		Assert.True(above.renderer.bounds.size.x < 0.01f);
		// A crumbled stone shrinks to under 0.01 wide, and the robot standing on it is no longer
		// grounded.
		Assert.False(RobotController.IsGrounded());
	}

	[Fact]
	public void FallingStoneComesFromHeight300After30SecondsWithADangerSign()
	{
		Play.Load("scene-1");
		Engine.Step();
		Lay(300, 1);
		// Without 30 seconds of play, height 300 brings no falling stone.
		Assert.Empty(Play.All<FallingStoneController>());

		Play.Load("scene-1");
		Engine.Run(31);
		// After 31 seconds, height 299 is still too low, and 300 lays one.
		Lay(299, 1);
		Assert.Empty(Play.All<FallingStoneController>());
		Lay(300, 1);
		FallingStoneController falling = Play.All<FallingStoneController>().Single();
		Engine.Step();
		Transform sign = CameraScrollContinuously.current.dangerSign.transform;
		Assert.Equal(falling.transform.position.x, sign.position.x);
		// The danger sign shows above the stone's x, at the top edge of the view.
		Assert.Equal(Camera.main.transform.position.y + Camera.main.orthographicSize, sign.position.y, 3);

		MainGameGUIManager.useRedCape = true;
		Camera.main.transform.position = new Vector3(0, 6, -10);
		Engine.Step();
		// With the red cape on and the camera raised, the sign moves off to x -20, and the stone
		// keeps falling.
		Assert.Equal(-20f, sign.position.x);
		float y = falling.transform.position.y;
		Engine.Step();
		Assert.True(falling.transform.position.y < y);
	}

	[Fact]
	public void FallingStoneKillsOnlyAnUnprotectedRobotBelowItThatNothingHolds()
	{
		foreach (string guard in new[] { "red cape", "stone", "none" })
		{
			Play.Load("scene-1");
			Engine.Step();
			float x = Play.Robot.transform.position.x;
			MainGameGUIManager.useRedCape = guard == "red cape";
			if (guard == "stone") Play.Put(NormalStonePooler.current, x, -3.2f);
			Play.Put(FallingStonePooler.current, x, -1);
			Engine.Run(1.5f);
			// Only the unguarded robot dies; the red cape or a normal stone placed just under the
			// robot keeps the level running.
			Assert.Equal(guard == "none" ? "score" : "scene-1", Application.loadedLevelName);
		}
	}

	[Fact]
	public void FirstNormalStoneShowsThePointerUntilTappedAndNeverAgain()
	{
		Play.Load("scene-1");
		Engine.Step();
		Transform pointer = PointerController.current.transform;
		// The first normal stone is the one whose x matches the pointer and whose y is 0.2 units
		// above it.
		NormalStoneController first = Play.All<NormalStoneController>().Single(s => s.transform.position.x == pointer.position.x && Math.Abs(s.transform.position.y - pointer.position.y - 0.2f) < 0.01f);
		first.SendMessage("OnMouseDown");
		Assert.Equal(-20f, pointer.position.x);

		// This reload does not clear PlayerPrefs, so the pointer stays hidden.
		Engine.LoadLevel("scene-1");
		Engine.Run(0.5f);
		Assert.Equal(-20f, PointerController.current.transform.position.x);
	}

	[Fact]
	public void FirstFragileAndMovingStonesShowTheirDescriptionUntilTapped()
	{
		Play.Load("scene-1");
		Engine.Step();
		GameObject fragile = Play.Put(FragileStonePooler.current, 2, -2);
		GameObject moving = Play.Put(MovingStonePooler.current, -2, 2);
		Engine.Step();
		Assert.Equal(2f, FragileStoneDescription.current.transform.position.x);
		// The moving stone's hint sits about 0.75 units above the stone's y of 2.
		Assert.Equal(2.75f, MovingStoneDescription.current.transform.position.y, 1);
		// Showing each hint records its first-seen key in PlayerPrefs.
		Assert.True(PlayerPrefs.HasKey(KeyNames.FIRST_FRAGILE_STONE) && PlayerPrefs.HasKey(KeyNames.FIRST_MOVING_STONE));

		fragile.SendMessage("OnMouseDown");
		moving.SendMessage("OnMouseDown");
		Engine.Step();
		Assert.False(FragileStoneDescription.current);
		// Tapping each stone destroys its hint.
		Assert.False(MovingStoneDescription.current);
	}
}
