/*
 * Builds an endless upward column of platforms from object pools and also drives the camera's
 * scroll speed by height. Awake records the visible horizontal range, Start lays ten normal stones
 * from a fixed baseline, and each StoneInvisible call then lays one more stone above the last,
 * sometimes with a coin or a whole preset run. Placement depends on shared state: lastPosition and
 * lastDirection carry each stone's spot into the next, and previousStone steers the trap rule.
 * Every placed object is tracked in allObjects, so RearrangeAllStones can switch them all off,
 * restart the column at a given spot and put the robot on its first stone.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoneGenerator : MonoBehaviour {
	private enum StoneType { normal, fragile, moving, trap, falling };
	private enum CoinType { one, five, ten };

	/// <summary>
	/// The order matters: StoneInvisible and RearrangeAllStones pick an index whose upper bound
	/// grows with height, so lower heights only reach the first entries. Falling stones are not
	/// listed here and are placed separately.
	/// </summary>
	private StoneType[] stones = new StoneType[]{ StoneType.normal, StoneType.fragile, StoneType.moving, StoneType.trap }; 
	private StoneType[] first = new StoneType[firstStoneCount];

	private bool isRevive = false;
	private int startReviveAt = 0;

	/// <summary>
	/// Position of the most recently placed stone; each new stone's x range and its y are derived
	/// from it.
	/// </summary>
	private Vector3 lastPosition = Vector3.zero;

	const int TOLEFT = 1;
	const int MIDDLE = 2;
	const int TORIGHT = 3;
	/// <summary>
	/// Side of the column the last stone went to; ArrangeStone advances it before each placement.
	/// </summary>
	int lastDirection = TOLEFT;

	const int arrayCount = 12;
	const int firstStoneCount = 10;

	/// <summary>
	/// Rendered height of each stone kind, measured in Start and used only to find the landing spot
	/// in RearrangeAllStones.
	/// </summary>
	float stoneHeightNormal;
	float stoneHeightFragile;
	float stoneHeightMoving;
	float stoneHeightTrap;

	float speedVar = 0.005f;
	float currentSpeed = GameSetting.SPEED_LEVEL_1;
	float maxSpeed = 0.065f;

	List<GameObject> allObjects;

	StoneType previousStone;

	StoneType[] stoneCombination1;
	StoneType[] stoneCombination2;
	StoneType[] stoneCombination3;
	StoneType[] stoneCombination4;
	StoneType[] stoneCombination5;

	string[][] allStoneCombi;

	/// <summary>
	/// Horizontal edges of the camera view in world units, set in Awake.
	/// </summary>
	float xMin, xMax;

	/// <summary>
	/// Counts StoneInvisible calls; its multiples of 8 and 15 decide when coins and preset runs
	/// appear.
	/// </summary>
	int stoneInvisibleCount = 0;

	public static StoneGenerator current;

	void Awake () {
		Debug.Log("StoneGenerator.Awake()");
		current = this;

		Camera cam = Camera.main;
	    Vector3 camPos = cam.transform.position;
		// Orthographic half-width: with orthographicSize 5 and aspect 0.6 this is 3, so a camera
		// at x 0 gives xMin -3 and xMax 3.
		float width = cam.aspect * cam.orthographicSize;

		xMax = camPos.x + width;
		xMin = camPos.x - width;

		// The opening stones are all normal.
		for (int n = 0; n < first.Length; n++) {
			first[n] = stones[0];
		}
	}

	void Start () {
		Debug.Log("StoneGenerator.Start()");
		startTime = Time.time;
		lastTimeArrangeFallingStone = 0;
		Debug.Log("Time.time is " + Time.time);
		// Must exist before the ArrangeStone calls below, since every placed stone is added to it.
		allObjects = new List<GameObject>();

		// Preset runs of seven stones, each entry written as kind:coin, where the coin is 1, 5 or
		// 10 and 0 means none.
		allStoneCombi = new string[][] {
			new string[] { 
				"moving:0", 
				"moving:0", 
				"moving:0",
				"moving:0",
				"moving:0",
				"moving:0",
				"moving:0"
			},
			new string[] { 
				"normal:1", 
				"normal:1", 
				"fragile:1",
				"fragile:1",
				"fragile:1",
				"moving:5",
				"normal:0"
			},
			new string[] { 
				"normal:1", 
				"moving:0", 
				"moving:1",
				"fragile:1",
				"fragile:1",
				"moving:5",
				"normal:0"
			},
			new string[] { 
				"fragile:1", 
				"fragile:1", 
				"fragile:1",
				"fragile:1",
				"fragile:1",
				"fragile:1",
				"fragile:5"
			},
			new string[] { 
				"fragile:1", 
				"fragile:1", 
				"moving:5",
				"fragile:1",
				"fragile:1",
				"fragile:1",
				"moving:10",
			},
		};

		// Baseline for the first stone, whose y becomes -0.8 plus its height times its kind's
		// offset.
		lastPosition.y = -0.8f;

		for (int n = 0; n < first.Length; n++) {
			ArrangeStone(first[n]);
		}

		// These extra pooled objects are taken only to read each kind's rendered height, then
		// switched off again.
		GameObject go1 = NormalStonePooler.current.GetPooledObject();
		GameObject go2 = FragileStonePooler.current.GetPooledObject();
		GameObject go3 = MovingStonePooler.current.GetPooledObject();
		GameObject go4 = TrapStonePooler.current.GetPooledObject();

		stoneHeightNormal = go1.renderer.bounds.size.y;
		stoneHeightFragile = go2.renderer.bounds.size.y;
		stoneHeightMoving = go3.renderer.bounds.size.y;
		stoneHeightTrap = go4.renderer.bounds.size.y;

		go1.SetActive(false);
		go2.SetActive(false);
		go3.SetActive(false);
		go4.SetActive(false);

		ArrangeFallingStone();
	}

	float lastTimeArrangeFallingStone = 0;
	float lastFallingStoneY = 0;

	float startTime;
	bool fallingStoneArranged = false;

	/// <summary>
	/// Set once the game height first reaches the falling-stone threshold, and never cleared.
	/// </summary>
	bool isFallingStoneZone = false;

	/// <summary>
	/// Runs after every stone placement, so falling stones are only considered when the column
	/// grows. Once in the zone, the first one comes after 30 seconds since Start. Later ones need
	/// 30 seconds since the last one, and they also need fallingStoneArranged to have been cleared
	/// by SetFallingStoneBecameInvisible.
	/// </summary>
	void ArrangeFallingStone() {
		if (!isFallingStoneZone) {
			if (GameState.GetGameHeight() >= GameSetting.START_FALLING_STONE_AT_HEIGHT) {
				isFallingStoneZone = true;
			}	
		}
		if (!isFallingStoneZone) {
			return;
		}

		bool shouldArrange = false;
		if (lastTimeArrangeFallingStone == 0 && Time.time - startTime > 30) {
			shouldArrange = true;
		}
		else if (lastTimeArrangeFallingStone != 0 && Time.time - lastTimeArrangeFallingStone > 30 && !fallingStoneArranged) {
			shouldArrange = true;
		}

		if (shouldArrange) {
			fallingStoneArranged = true;
			lastTimeArrangeFallingStone = Time.time;
			Debug.Log(" -- ArrangeFallingStone -- ");
			GameObject go = FallingStonePooler.current.GetPooledObject();
			go.SetActive(true);
			AddObjectToList(go);
			lastFallingStoneY = Camera.main.transform.position.y + 10;
			// A tenth of the view width is kept clear on each side: with xMin -3 and xMax 3 the
			// gap is 0.6, and x is drawn from -2.4 to 2.4.
			float gap = (xMax-xMin) * 0.2f * 0.5f;
			go.transform.position = new Vector3(Random.Range(xMin + gap, xMax - gap), lastFallingStoneY, 0);
			lastFallingStoneY = go.transform.position.y;
			CameraScrollContinuously.current.SendMessage("ShowDanger", go.transform.position.x);
		}
	}

	/// <summary>
	/// Clears the flag so that ArrangeFallingStone can spawn the next one once its 30 seconds have
	/// passed; RearrangeAllStones also calls it.
	/// </summary>
	void SetFallingStoneBecameInvisible() {
		fallingStoneArranged = false;
	}

	void ArrangeStone(StoneType type) {
		ArrangeStone(type, 0);
	}

	/// <summary>
	/// Places one stone of the given kind above lastPosition, alternating the middle with a random
	/// side, and optionally attaches a coin that follows it.
	/// </summary>
	void ArrangeStone(StoneType type, int coinValue) {
		GameObject go = null;

		switch (type) {
			case StoneType.normal:
				go = NormalStonePooler.current.GetPooledObject(); break;
			case StoneType.fragile:
				go = FragileStonePooler.current.GetPooledObject(); break;
			case StoneType.moving:
				go = MovingStonePooler.current.GetPooledObject(); break;
			case StoneType.trap:
				go = TrapStonePooler.current.GetPooledObject(); break;
		}
		// An empty pool skips the stone entirely, leaving lastPosition, lastDirection and
		// previousStone unchanged.
		if (go == null) {
			return;
		}

		// yOffset scales the stone's own height into the vertical step up to it; xOffset keeps
		// side stones at least two widths away from the last x.
		float yOffset = 2f;
		float xOffset = 2f;
		switch (type) {
			case StoneType.normal:
				yOffset = 2f; break;
			case StoneType.fragile:
				// A fragile stone drawn narrower than 0.1 is first reset to unit scale, so the
				// width and height read below are its full size.
				if (go.renderer.bounds.size.x < 0.1f) {
					go.transform.localScale = new Vector3(1, 1, 1);
				}
				yOffset = 1.3f; break;
			case StoneType.moving:
				yOffset = 3f; break;
			case StoneType.trap: 
				yOffset = 1.5f; break;
		}

		float width = go.renderer.bounds.size.x;
		float height = go.renderer.bounds.size.y;

		Vector3 newPosition = Vector3.zero;
		// The direction cycles: left or right always goes to the middle, and the middle picks a
		// side at random, so the column zigzags around the middle.
		switch (lastDirection) {
			case TOLEFT:
				lastDirection = MIDDLE; break;
			case MIDDLE:
				int[] sides = new int[] { TOLEFT, TORIGHT };
				lastDirection = sides[Random.Range(0, 2)]; break;
			case TORIGHT:
				lastDirection = MIDDLE; break;
		}

		switch (lastDirection) {
			case TOLEFT:
				float leftPosition = xMin + width/2;
				// The drawn x lies between the left edge and two widths left of the last stone;
				// the check keeps the stone's left edge at or right of xMin.
				newPosition.x = Random.Range(leftPosition, lastPosition.x  - width * xOffset);
				if (newPosition.x < leftPosition) {
					newPosition.x = leftPosition;
				}
				break;
			case MIDDLE:
				// Middle stones sit at world x 0, not at the camera's x.
				newPosition.x = 0; break;
			case TORIGHT:
				float rightPosition = xMax - width/2;
				newPosition.x = Random.Range(lastPosition.x + width * xOffset, rightPosition);
				if (newPosition.x > rightPosition) {
					newPosition.x = rightPosition;
				}
				break;
		}

		// Example: a stone 0.5 high with the fragile offset of 1.3 goes 0.65 above the previous
		// one.
		newPosition.y = lastPosition.y + height * yOffset;
		newPosition.z = 0;
		go.SetActive(true);

		AddObjectToList(go);
		go.transform.position = newPosition;
		lastPosition = newPosition;

		// Coin values other than 1, 5 or 10 get no coin. Any coin that is placed is given the
		// stone's transform to follow.
		if (coinValue > 0) {
			GameObject coinGo = null;

			switch (coinValue) {
				case 1:
					coinGo = Coin1Pooler.current.GetPooledObject(); break;
				case 5:
					coinGo = Coin5Pooler.current.GetPooledObject(); break;
				case 10:
					coinGo = Coin10Pooler.current.GetPooledObject(); break;
			}

			if (coinGo != null) {
				coinGo.SetActive(true);
				AddObjectToList(coinGo);
				coinGo.SendMessage("SetStoneTransformToFollow", go.transform);
			}
		}

		// Remembered for the trap rule in the next pick.
		previousStone = type;

		ArrangeFallingStone();
	}

	void AddObjectToList(GameObject go) {
		allObjects.Add(go);
	}

	/// <summary>
	/// Lays one new stone on each call, with the available kinds widening as the height grows, then
	/// adjusts the camera speed.
	/// </summary>
	void StoneInvisible() {
		stoneInvisibleCount++;

		int gameHeight = GameState.GetGameHeight();

		int idx = 0;
		// Random.Range with ints excludes its maximum, so below 50 only normal stones come, below
		// 100 fragile ones too, below 150 moving ones as well, and from 150 on traps too.
		if (gameHeight < 50) {
			idx = 0;
		} else if (gameHeight < 100) {
			idx = Random.Range(0, 2);
		} else if (gameHeight < 150) {
			idx = Random.Range(0, 3);
		} else {
			idx = Random.Range(0, 4);
		}

		StoneType newType = stones[idx];
		if (newType == StoneType.trap) {
			// Do not allow trap gets adjacent trap or fragile
			if (previousStone == StoneType.trap || previousStone == StoneType.fragile) {
				newType = StoneType.normal;
			}
		}
		// Every eighth call, the stone carries a coin of value 1.
		if (stoneInvisibleCount % 8 == 0) {
			ArrangeStone(newType, 1);
		} else {
			ArrangeStone(newType);
		}

		// Above height 400, every fifteenth call also lays a whole preset run on top; call 120
		// gets both a coin stone and a run.
		if (gameHeight > 400) {
			if (stoneInvisibleCount % 15 == 0) {
				int idxCombi = Random.Range(0, allStoneCombi.Length);
				string[] combi = allStoneCombi[idxCombi];
				for (int x = 0; x < combi.Length; x++) {
					string[] parts = GameState.SplitString(combi[x], ':');
					if (parts != null && parts.Length >= 2) {
						string kind = parts[0];
						int coinValue = GameState.StringToInt(parts[1]);

						// A kind that is not fragile, moving or trap falls back to normal, and a
						// coin value of 0 places no coin.
						if (kind.Contains("fragile")) {
							ArrangeStone(StoneType.fragile, coinValue);
						} else if (kind.Contains("moving")) {
							ArrangeStone(StoneType.moving, coinValue);
						} else if (kind.Contains("trap")) {
							ArrangeStone(StoneType.trap, coinValue);
						} else {
							ArrangeStone(StoneType.normal, coinValue);
						}
					}
				}
			}
		}

		// Speed level 
		if (!this.isRevive) {
			// Outside revive mode, the speed simply follows fixed height bands: below 200, below
			// 400, below 500, below 600, and above.
			if (gameHeight < 200) {
				if (CameraScrollContinuously.GetCameraSpeed() != GameSetting.SPEED_LEVEL_1) {
					Debug.Log("Set speed level 1111111");
					CameraScrollContinuously.SetCameraSpeed(GameSetting.SPEED_LEVEL_1);
				}
			} else if (gameHeight < 400) {
				if (CameraScrollContinuously.GetCameraSpeed() != GameSetting.SPEED_LEVEL_2) {
					Debug.Log("Set speed level 2222222");
					CameraScrollContinuously.SetCameraSpeed(GameSetting.SPEED_LEVEL_2);
				}
			} else if (gameHeight < 500) {
				if (CameraScrollContinuously.GetCameraSpeed() != GameSetting.SPEED_LEVEL_3) {
					Debug.Log("Set speed level 3333333");
					CameraScrollContinuously.SetCameraSpeed(GameSetting.SPEED_LEVEL_3);
				}
			} else if (gameHeight < 600) {
				if (CameraScrollContinuously.GetCameraSpeed() != GameSetting.SPEED_LEVEL_4) {
					Debug.Log("Set speed level 4444444");
					CameraScrollContinuously.SetCameraSpeed(GameSetting.SPEED_LEVEL_4);
				}
			} else {
				if (CameraScrollContinuously.GetCameraSpeed() != GameSetting.SPEED_LEVEL_5) {
					Debug.Log("Set speed level 55555555");
					CameraScrollContinuously.SetCameraSpeed(GameSetting.SPEED_LEVEL_5);
				}
			}
		}
		else {
			Debug.Log("height gap is " + (gameHeight - startReviveAt));
			// In revive mode the speed climbs one level per 50 height units gained since the
			// revive: after a revive at 300, the first step comes past 350 and the next past 400.
			if (gameHeight - startReviveAt > reviveSpeedSteps * 50) {
				reviveSpeedSteps++;
				Debug.Log("EVERY 50!!");
				float newSpeed = CameraScrollContinuously.GetCameraSpeed();
				Debug.Log("Current speed is " + newSpeed);
				// Exact float compares work here because the speeds are only ever set from these
				// same constants.
				if (newSpeed == GameSetting.SPEED_LEVEL_1) {
					newSpeed = GameSetting.SPEED_LEVEL_2;
				} else if (newSpeed == GameSetting.SPEED_LEVEL_2) {
					newSpeed = GameSetting.SPEED_LEVEL_3;
				} else if (newSpeed == GameSetting.SPEED_LEVEL_3) {
					newSpeed = GameSetting.SPEED_LEVEL_4;
				} else if (newSpeed == GameSetting.SPEED_LEVEL_4) {
					newSpeed = GameSetting.SPEED_LEVEL_5;
				}
				Debug.Log("newSpeed is " + newSpeed);
				// Revive mode ends once the stepped speed reaches or passes the level of the
				// current height band, and the speed is held at that level from then on.
				if (gameHeight < 200) {
					Debug.Log("gameHeight < 200");
					if (newSpeed >= GameSetting.SPEED_LEVEL_1) {
						// turn off speed tem mode
						this.isRevive = false;
						newSpeed = GameSetting.SPEED_LEVEL_1;
						Debug.Log("newSpeed >= GameSetting.SPEED_LEVEL_1");
					}
				} else if (gameHeight < 400) {
					Debug.Log("gameHeight < 400");
					if (newSpeed >= GameSetting.SPEED_LEVEL_2) {
						this.isRevive = false;
						newSpeed = GameSetting.SPEED_LEVEL_2;
						Debug.Log("newSpeed >= GameSetting.SPEED_LEVEL_2");
					}
				} else if (gameHeight < 500) {
					Debug.Log("gameHeight < 500");
					if (newSpeed >= GameSetting.SPEED_LEVEL_3) {
						this.isRevive = false;
						newSpeed = GameSetting.SPEED_LEVEL_3;
						Debug.Log("newSpeed >= GameSetting.SPEED_LEVEL_3");
					}
				} else if (gameHeight < 600) {
					Debug.Log("gameHeight < 600");
					if (newSpeed >= GameSetting.SPEED_LEVEL_4) {
						this.isRevive = false;
						newSpeed = GameSetting.SPEED_LEVEL_4;
						Debug.Log("newSpeed >= GameSetting.SPEED_LEVEL_4");
					}
				} else {
					Debug.Log("gameHeight ELSE");
					if (newSpeed >= GameSetting.SPEED_LEVEL_5) {
						this.isRevive = false;
						newSpeed = GameSetting.SPEED_LEVEL_5;
						Debug.Log("newSpeed >= GameSetting.SPEED_LEVEL_5");
					}
				}
				CameraScrollContinuously.SetCameraSpeed(newSpeed);
			}
		}
	}

	/// <summary>
	/// This counts the 50-unit steps since the last revive; RearrangeAllStones resets it.
	/// </summary>
	int reviveSpeedSteps = 1;

	/// <summary>
	/// Restarts the column after a revive: turns on revive speed mode, hides every tracked object,
	/// lays ten new stones upward from firstStonePosition and sends the robot to the top of the
	/// first one.
	/// </summary>
	void RearrangeAllStones(Vector3 firstStonePosition) {
		Debug.Log("RearrangeAllStones : firstStonePosition is " + firstStonePosition);
		this.startReviveAt = GameState.GetGameHeight();
		this.isRevive = true;
		this.reviveSpeedSteps = 1;

		// Lets a new falling stone come once the 30-second timer allows, since the old one is
		// hidden with the rest.
		SetFallingStoneBecameInvisible();

		for (int n = 0; n < allObjects.Count; n++) {
			if (allObjects[n] && allObjects[n].activeInHierarchy) {
				allObjects[n].SetActive(false);
			}
		}
		allObjects = new List<GameObject>();

		lastPosition = firstStonePosition;
		Vector3 landingPosition = Vector3.zero;

		int gameHeight = GameState.GetGameHeight();
		for (int i = 0; i < firstStoneCount; i++) {
			int idx = 0;
			// The first stone uses index 0, so the robot always lands on a normal stone.
			if (i > 0) {
				if (gameHeight < 50) {
					idx = 0;
				} else if (gameHeight < 100) {
					idx = Random.Range(0, 2);
				} else if (gameHeight < 150) {
					idx = Random.Range(0, 3);
				} else {
					idx = Random.Range(0, 4);
				}
			}
			StoneType newType = stones[idx];
			if (newType == StoneType.trap) {
				// Do not allow trap gets adjacent trap or fragile
				if (previousStone == StoneType.trap || previousStone == StoneType.fragile) {
					newType = StoneType.normal;
				}
			}
			ArrangeStone(newType);
			// Only the first stone sets landingPosition: that stone's top edge, where the robot
			// lands.
			if (landingPosition == Vector3.zero) {
				landingPosition = lastPosition;
				switch (newType) {
					case StoneType.normal:
						landingPosition.y += stoneHeightNormal; break;
					case StoneType.fragile:
						landingPosition.y += stoneHeightFragile; break;
					case StoneType.moving:
						landingPosition.y += stoneHeightMoving; break;
					case StoneType.trap:
						landingPosition.y += stoneHeightTrap; break;
				}
			}
		}

		Debug.Log("GoHere is " + landingPosition);
		// SendMessage delivers the landing spot to the robot's GoHere method.
		RobotController.current.SendMessage("GoHere", landingPosition);
	}
}
