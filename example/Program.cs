// The start: plays the engine's part. It builds the level asked for (scene-1 by default) from the
// game's real classes and runs it on the engine stand-in, printing what a player would see.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string level = args.Length > 0 ? args[0] : "scene-1";
		Levels.Register();
		if (!Engine.levels.ContainsKey(level))
		{
			Console.WriteLine("No scripts here for level " + level + "; levels: " + string.Join(", ", Engine.levels.Keys));
			return 1;
		}
		Engine.LoadLevel(level);
		if (level == "scene-1") PlayGame();
		else ShowScreen(level);
		return 0;
	}

	/// <summary>Taps, as a player would, the lowest visible stone above the standing robot that is not a trap.</summary>
	public static bool TapNextStone()
	{
		RobotController robot = RobotController.current;
		MonoBehaviour next = null;
		foreach (MonoBehaviour stone in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			if (!(stone is NormalStoneController || stone is FragileStoneController || stone is MovingStoneController)) continue;
			if (!stone.renderer.isVisible || stone.transform.position.y <= robot.transform.position.y - 0.2f) continue;
			if (next == null || stone.transform.position.y < next.transform.position.y) next = stone;
		}
		if (next == null) return false;
		next.SendMessage("OnMouseDown");
		return true;
	}

	static void PlayGame()
	{
		float nextReport = 0, lastY = 0;
		while (Application.loadedLevelName == "scene-1" && Time.time < 120)
		{
			// The robot stands when a stone landed it, or when it no longer climbs.
			float y = RobotController.current.transform.position.y;
			if (Time.timeScale > 0 && (RobotController.IsGrounded() || y == lastY)) TapNextStone();
			lastY = y;
			Engine.Step();
			if (Time.time >= nextReport && Application.loadedLevelName == "scene-1")
			{
				nextReport += 5;
				Console.WriteLine(string.Format("t={0,5:F1}s height={1,4} score={2,6} camera speed={3:F3} coins={4}",
					Time.time, GameState.GetGameHeight(), (int) GameState.playerScore, CameraScrollContinuously.GetCameraSpeed(), PlayerPrefs.GetInt(KeyNames.SUM_COIN)));
			}
		}
		if (Application.loadedLevelName == "scene-1") Console.WriteLine("The robot still climbs after 120 s; score " + (int) GameState.playerScore);
		else Console.WriteLine("The run ended: level " + Application.loadedLevelName + " loaded (it has no scripts here); score " + (int) GameState.playerScore);
	}

	static void ShowScreen(string level)
	{
		List<GUI.Drawn> drawn = new List<GUI.Drawn>();
		for (int n = 0; n < 60 * 8 && Application.loadedLevelName == level; n++)
		{
			Engine.Step();
			if (Application.loadedLevelName == level) drawn = new List<GUI.Drawn>(GUI.drawn);
		}
		Console.WriteLine("OnGUI of " + level + " drew:");
		foreach (GUI.Drawn d in drawn) Console.WriteLine("  " + d);
		if (Application.loadedLevelName == level) Console.WriteLine("No level loaded in 8 s");
		else Console.WriteLine("Loaded level " + Application.loadedLevelName + " at " + Time.time.ToString("F2") + " s"
			+ (Engine.levels.ContainsKey(Application.loadedLevelName) ? "" : " (it has no scripts here)"));
	}
}
