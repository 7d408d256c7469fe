// The start's level builders: each makes a level's scene from the game's real classes, as the editor's
// scene would, for the engine stand-in. Art is blank placeholder textures; sizes are in world units.
using System;
using System.Reflection;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Layer for the stone prefabs. The falling stone's ground check masks only this layer, as 1
	/// &lt;&lt; 8 = 256.
	/// </summary>
	public const int GroundLayer = 8;

	public static void Register()
	{
		Engine.levels["scene-1"] = BuildGame;
		// 6 by 10 matches the camera view, since orthographic size 5 gives 10 units of height.
		Engine.levels["splash"] = () => Add<StretchWidth>(Sprite("Splash", 6f, 10f, 0, 0));
		Engine.levels["select-booster"] = () => Add<SelectBoosterScene>(new GameObject("SelectBooster"));
		Engine.levels["shop"] = () => Add<ShopScreenController>(new GameObject("Shop"));
		Engine.levels["shop-coin"] = () => Add<ShopCoinScreenController>(new GameObject("ShopCoin"));
		Engine.levels["shop-diamond"] = () => Add<ShopDiamondScreenController>(new GameObject("ShopDiamond"));
	}

	/// <summary>Adds a component, with a blank placeholder in each of its public texture fields.</summary>
	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		// GetFields with no flags returns only public fields, so private texture fields stay null.
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(Texture2D)) f.SetValue(c, Blank(f.Name));
			// Each array gets three blanks, for example buttonOk[0], buttonOk[1] and buttonOk[2],
			// so indexes 0 to 2 can be read.
			if (f.FieldType == typeof(Texture2D[])) f.SetValue(c, new[] { Blank(f.Name + "[0]"), Blank(f.Name + "[1]"), Blank(f.Name + "[2]") });
		}
		return c;
	}

	public static Texture2D Blank(string name) { return new Texture2D(1, 1) { name = name }; }

	/// <summary>An object with a sprite of this size at a position.</summary>
	public static GameObject Sprite(string name, float width, float height, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Renderer>().size = new Vector2(width, height);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>A prefab kept out of the scene, with a trigger box that may be taller than its sprite.</summary>
	public static GameObject Prefab<T>(string name, float width, float height, float boxHeight) where T : Component
	{
		GameObject go = Sprite(name, width, height, 0, 0).KeepOutOfScene();
		go.layer = GroundLayer;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		// The box width follows the sprite, but its height may differ: MovingStone's box is 1.4
		// tall around a 0.5 sprite.
		box.size = new Vector2(width, boxHeight);
		go.AddComponent<T>();
		return go;
	}

	public static void Pool<T>(GameObject prefab, int amount) where T : NewObjectPoolerScript
	{
		T pooler = new GameObject(typeof(T).Name).AddComponent<T>();
		pooler.pooledObject = prefab;
		pooler.pooledAmount = amount;
	}

	static GameObject Coin(int value)
	{
		GameObject coin = Prefab<CoinController>("Coin" + value, 0.4f, 0.4f, 0.4f);
		// Coins leave the ground layer, so a ground check using mask 1 << GroundLayer skips them.
		coin.layer = 0;
		coin.GetComponent<CoinController>().value = value;
		return coin;
	}

	/// <summary>Level scene-1: the game.</summary>
	public static void BuildGame()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 5;
		// At z -10 the camera sits in front of the sprites at z 0; the view spans y -5 to 5.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<CameraScrollContinuously>().dangerSign = Sprite("DangerSign", 0.5f, 0.5f, -20, 0);

		Pool<NormalStonePooler>(Prefab<NormalStoneController>("NormalStone", 1f, 0.5f, 1f), 10);
		GameObject fragile = Prefab<FragileStoneController>("FragileStone", 1f, 0.5f, 0.9f);
		fragile.AddComponent<Animator>();
		GameObject timer = Sprite("Timer", 0.3f, 0.3f, 0, 0.5f);
		timer.transform.parent = fragile.transform;
		GameObject timerText = Sprite("TimerText", 0.3f, 0.3f, 0, 0.5f);
		timerText.AddComponent<TextMesh>();
		timerText.transform.parent = timer.transform;
		Pool<FragileStonePooler>(fragile, 5);
		Pool<MovingStonePooler>(Prefab<MovingStoneController>("MovingStone", 1f, 0.5f, 1.4f), 5);
		Pool<TrapStonePooler>(Prefab<TrapStoneController>("TrapStone", 1f, 0.5f, 1f), 5);

		GameObject falling = Prefab<FallingStoneController>("FallingStone", 1f, 1f, 1f);
		// Taking it off the ground layer keeps its own ground check from matching its own
		// collider.
		falling.layer = 0;
		falling.AddComponent<Rigidbody2D>().isKinematic = true;
		GameObject groundCheck = new GameObject("GroundCheck");
		groundCheck.transform.parent = falling.transform;
		// Half of its 1-unit height down, which is the stone's bottom edge.
		groundCheck.transform.localPosition = new Vector3(0, -0.5f, 0);
		FallingStoneController fallingController = falling.GetComponent<FallingStoneController>();
		fallingController.groundCheck = groundCheck.transform;
		fallingController.whatIsGround = 1 << GroundLayer;
		Pool<FallingStonePooler>(falling, 1);

		Pool<Coin1Pooler>(Coin(1), 5);
		Pool<Coin5Pooler>(Coin(5), 3);
		Pool<Coin10Pooler>(Coin(10), 3);
		Pool<BackgroundPooler>(Sprite("Background", 6f, 10f, 0, 0).KeepOutOfScene(), 4);

		new GameObject("StoneGenerator").AddComponent<StoneGenerator>();

		GameObject entrance = Sprite("Entrance", 2f, 1f, 0, -4.5f);
		entrance.AddComponent<EntrancePlacementScript>();
		// A centre of -3.6 and a height of 0.8 put the robot's bottom at -4.0, the top of the
		// 1-unit Entrance centred at -4.5.
		GameObject robot = Sprite("Robot", 0.5f, 0.8f, 0, -3.6f);
		// The coin and trap stone triggers react only to this tag.
		robot.tag = "Player";
		robot.AddComponent<BoxCollider2D>();
		robot.AddComponent<Rigidbody2D>().isKinematic = true;
		robot.AddComponent<RobotController>();

		Sprite("Pointer", 0.5f, 0.5f, -20, 0).AddComponent<PointerController>();
		Sprite("FragileStoneDescription", 2f, 1f, -20, 0).AddComponent<FragileStoneDescription>();
		Sprite("MovingStoneDescription", 2f, 1f, -20, 0).AddComponent<MovingStoneDescription>();
		new GameObject("TesBackground").AddComponent<TesBackground>();

		GameObject coinIcon = new GameObject("Coin");
		// MainGameGUIManager draws the coin total beside this inset, 32 * 1.2 = 38.4 pixels right
		// of its x.
		coinIcon.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 32, 32);
		coinIcon.AddComponent<GUIElementPLacementController>();
		GameObject pause = new GameObject("PauseButton");
		pause.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 128, 128);
		pause.AddComponent<PauseButtonController>();
		// Add fills the textures first; coinIcon then takes the Coin object built above.
		Add<MainGameGUIManager>(new GameObject("MainGameGUIManager")).coinIcon = coinIcon.guiTexture;
	}
}
