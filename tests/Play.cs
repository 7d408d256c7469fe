using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's statics are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a level as a new program run would, and plays a player's clicks and taps.</summary>
static class Play
{
	public static void Load(string level)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = 1;
		GameState.firstFragileStone = false;
		GameState.firstMovingStone = false;
		GameState.SetGameHeight(0);
		SelectBoosterScene.fromScene = SelectBoosterScene.FromScene.welcome_scene;
		Soomla.Store.Billing.paysForTests = false;
		Levels.Register();
		Engine.LoadLevel(level);
	}

	public static T[] All<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>(); }

	/// <summary>What the last OnGUI drew with this text or texture.</summary>
	public static List<GUI.Drawn> Drawn(string textOrTexture)
	{
		return GUI.drawn.Where(d => d.text == textOrTexture || (d.texture != null && d.texture.name == textOrTexture)).ToList();
	}

	public static void Click(GUI.Drawn button)
	{
		Engine.Click(button.rect.center.x, button.rect.center.y);
		Engine.Step();
	}

	public static void Click(string textOrTexture, int index = 0) { Click(Drawn(textOrTexture).Where(d => d.kind == "Button").ElementAt(index)); }

	public static bool Shows(string text) { return GUI.drawn.Any(d => d.text != null && d.text.Contains(text)); }

	/// <summary>A pooled object put active at a point in the game scene.</summary>
	public static GameObject Put(NewObjectPoolerScript pool, float x, float y)
	{
		GameObject go = pool.GetPooledObject();
		go.transform.position = new Vector3(x, y, 0);
		go.SetActive(true);
		return go;
	}

	public static RobotController Robot { get { return RobotController.current; } }
}
