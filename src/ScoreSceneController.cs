using UnityEngine;

/// <summary>
/// The score screen's entry: which scene it is opened from.
/// </summary>
public class ScoreSceneController : MonoBehaviour {

	public enum FromScene {
		game_over,
		select_booster
	}
	static public FromScene fromScene = FromScene.game_over;
}
