/*
 * Checks the scenery scripts: the entrance, the background tiles and scroller, the GUI layout, the
 * following camera and the death screen. Some tests play scene-1, and others build a small level
 * through Engine.levels holding only the parts under test, then step or run the engine and read
 * positions, texts and the loaded level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests
{
	[Fact]
	public void EntranceStandsAtTheViewsLeftEdgeWithTheRobotAndGoesOnceOutOfView()
	{
		Play.Load("scene-1");
		Engine.Step();
		EntrancePlacementScript entrance = Play.All<EntrancePlacementScript>().Single();
		// Worked out: -0.6 * 5 + 2 / 4 = -3 + 0.5 = -2.5, and the robot starts at that same x.
		Assert.Equal(-0.6f * 5 + 2 / 4f, entrance.transform.position.x, 3);
		Assert.Equal(entrance.transform.position.x, Play.Robot.transform.position.x, 3);

		Camera.main.transform.position = new Vector3(0, 1.2f, -10);
		Engine.Step();
		// Assert.False on a Unity object passes once it is destroyed, so moving the camera up to
		// 1.2 removes the entrance without ending the level.
		Assert.False(entrance);
		Assert.Equal("scene-1", Application.loadedLevelName);
	}

	[Fact]
	public void BackgroundStacksThreeTilesAndTheScrollerWrapsItsTexture()
	{
		Play.Load("scene-1");
		Engine.Step();
		float[] tiles = Play.All<Renderer>().Where(r => r.name.StartsWith("Background")).Select(r => r.transform.position.y).OrderBy(y => y).ToArray();
		// The three background tiles sit 10 units apart, at y 4, 14 and 24.
		Assert.Equal(new[] { 4f, 14f, 24f }, tiles);

		Engine.levels["scroller"] = () => Levels.Sprite("Sky", 6, 10, 0, 0).AddComponent<BackgroundScroller>().speed = 0.3f;
		Play.Load("scroller");
		Engine.Run(4 / 60f);
		// A one-sprite level runs four 1/60-second frames and then reads the texture offset off
		// the only renderer.
		Assert.Equal(0.2f, Play.All<Renderer>().Single().material.mainTextureOffset.y, 4);
	}

	[Fact]
	public void PauseButtonAndCoinIconAreLaidOutByScreenSize()
	{
		Play.Load("scene-1");
		Engine.Step();
		Rect pause = Play.All<PauseButtonController>().Single().guiTexture.pixelInset;
		float down = GameState.getScaleDownFactor(GameState.GetResolutionType());
		// The pause button is pinned to the top right by the resolution's scale-down factor: x is
		// the screen width minus its width, and the width is 128 divided by that factor.
		Assert.Equal(new[] { Screen.width - 128 / down, 8f, 128 / down }, new[] { pause.x, pause.y, pause.width });

		Rect coin = Play.All<GUIElementPLacementController>().Single().guiTexture.pixelInset;
		// The coin icon has fixed numbers: x 3.2, a width of 32, and y 38.4 below the screen
		// height.
		Assert.Equal(new[] { 3.2f, Screen.height - 38.4f, 32f }, new[] { coin.x, coin.y, coin.width });
	}

	[Fact]
	public void CameraFollowTracksTheRobotScoresItsHeightAndLoadsSplashBelowItsBound()
	{
		Engine.levels["follow"] = () =>
		{
			GameObject cam = new GameObject("Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			CameraFollow follow = cam.AddComponent<CameraFollow>();
			follow.gui = new GameObject("Score").AddComponent<GUIText>();
			// Bounds of -1..1 in x and -1..100 in y confine the camera.
			follow.minXAndY = new Vector2(-1, -1);
			follow.maxXAndY = new Vector2(1, 100);
			new GameObject("Robot").AddComponent<RobotController>();
		};
		Play.Load("follow");
		Engine.Step();
		Play.Robot.transform.position = new Vector3(3, 5, 0);
		Engine.Run(1);
		Vector3 cam = Camera.main.transform.position;
		// The robot's x of 3 lies past maxX, so the camera stops at 1; its y trails the robot's 5,
		// so it stays above 3.9 and below 5 after one second.
		Assert.True(cam.x == 1 && cam.y > 3.9f && cam.y < 5);
		Assert.Equal("Score: 50", GameObject.FindObjectOfType<GUIText>().text);

		Play.Robot.transform.position = new Vector3(0, -20, 0);
		Engine.Run(1);
		// A robot at y -20, far below minXAndY, sends the follower to the splash level.
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void YouDiedTapPlaysTheClickAndQuits()
	{
		AudioClip click = new AudioClip();
		Engine.levels["died"] = () =>
		{
			GameObject go = new GameObject("YouDied");
			go.AddComponent<AudioSource>();
			go.AddComponent<YouDiedController>().clickSound = click;
		};
		Play.Load("died");
		Engine.Step();
		Play.All<YouDiedController>().Single().SendMessage("OnMouseDown");
		// The tap must play clickSound once on the object's AudioSource before quitting.
		Assert.Equal(new[] { click }, Play.All<AudioSource>().Single().played);
		Assert.True(Application.quitCalled);
	}
}
