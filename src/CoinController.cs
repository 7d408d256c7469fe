using UnityEngine;

/// <summary>
/// A coin riding on a stone; its value is set on each coin prefab (1, 5 or 10).
/// </summary>
public class CoinController : MonoBehaviour {

	public int value = 1;

	private StoneToFollowBean stoneToFollow;

	void SetStoneTransformToFollow (Transform stone) {
		// Sits on top of the stone: one stone height above its position, where a robot lands.
		stoneToFollow = new StoneToFollowBean();
		stoneToFollow.SetTransform(stone);
		stoneToFollow.SetOffset(new Vector3(0, stone.renderer.bounds.size.y, 0));
		Follow();
	}

	void Update () {
		Follow();
	}

	void Follow () {
		if (stoneToFollow != null) {
			transform.position = stoneToFollow.GetTransform().position + stoneToFollow.GetOffset();
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if ("Player".Equals(col.gameObject.tag)) {
			int coins = MainGameGUIManager.useDoubleCoin ? value * 2 : value;
			PlayerPrefs.SetInt(KeyNames.SUM_COIN, PlayerPrefs.GetInt(KeyNames.SUM_COIN) + coins);
			CameraScrollContinuously.current.increaseScore(value);
			// Back to the pool.
			gameObject.SetActive(false);
		}
	}

	void OnBecameInvisible () {
		gameObject.SetActive(false);
	}
}
