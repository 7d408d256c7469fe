/*
 * Plays the main level and checks how the robot answers taps, how a landing scores and moves the
 * camera, and what happens when it drops out of view. Stones are tapped by sending OnMouseDown
 * directly, and the results are read after simulated time passes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RobotTests
{
	[Fact]
	public void TappedStoneSendsTheRobotToItsTopWhereItLandsAndTheClimbScores()
	{
		Play.Load("scene-1");
		Engine.Step();
		NormalStoneController stone = Play.All<NormalStoneController>().OrderBy(s => s.transform.position.y).First();
		// Before the first tap the camera stands still; the tap itself starts it at speedStart.
		Assert.Equal(0f, CameraScrollContinuously.GetCameraSpeed());

		stone.SendMessage("OnMouseDown");
		Assert.False(RobotController.IsGrounded());
		Assert.Equal(CameraScrollContinuously.speedStart, CameraScrollContinuously.GetCameraSpeed());
		Engine.Run(1.5f);

		Vector3 robot = Play.Robot.transform.position;
		Assert.True(RobotController.IsGrounded());
		Assert.InRange(robot.x - stone.transform.position.x, -0.5f, 0.5f);
		// The robot must stand on the stone: no more than half a unit to either side, and between
		// 0.3 units and the stone's height plus 0.01 above it.
		Assert.InRange(robot.y - stone.transform.position.y, 0.3f, stone.renderer.bounds.size.y + 0.01f);
		Assert.Equal(3.5f, GameState.playerScore);
		Assert.Equal(Mathf.FloorToInt(robot.y * 1.29f), GameState.GetGameHeight());

		// The camera climbs at its speed, and the robot may jump again.
		float cameraY = Camera.main.transform.position.y;
		NormalStoneController next = Play.All<NormalStoneController>().OrderBy(s => s.transform.position.y).ElementAt(1);
		next.SendMessage("OnMouseDown");
		Engine.Run(1);
		// One second of running should lift the camera by 60 steps of speedStart, to three
		// decimals.
		Assert.Equal(cameraY + 60 * CameraScrollContinuously.speedStart, Camera.main.transform.position.y, 3);
		Assert.True(RobotController.IsGrounded());
		// Each climb adds 3.5, so two landings make 7.
		Assert.Equal(7f, GameState.playerScore);
	}

	[Fact]
	public void RobotFallingOutOfTheBottomOfTheViewDiesAndTheRunEnds()
	{
		Play.Load("scene-1");
		Engine.Step();
		// Raising the camera to y 3 leaves the robot below the view, so the next frame ends the
		// run.
		Camera.main.transform.position = new Vector3(0, 3, -10);
		Engine.Step();
		Assert.Equal("score", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RedCapeKeepsTheRobotUpWithTheCamera()
	{
		Play.Load("scene-1");
		Engine.Step();
		MainGameGUIManager.useRedCape = true;
		Camera.main.transform.position = new Vector3(0, 3, -10);
		Engine.Run(0.5f);
		Assert.Equal("scene-1", Application.loadedLevelName);
		// With the red cape on, the robot is kept no lower than half the orthographic size below
		// the camera's y of 3.
		Assert.True(Play.Robot.transform.position.y >= 3 - Camera.main.orthographicSize * 0.5f);
	}
}
