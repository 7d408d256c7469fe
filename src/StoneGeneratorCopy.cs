/*
 * Builds an endless upward column of platform stones taken from object pools, zigzagging between
 * the screen's middle and its sides. Awake fills a 16-entry opening queue that grows harder over
 * four blocks. Start lays the first ten entries and measures each stone type's height.
 * StoneInvisible then lays one replacement per call, draining the rest of the queue before
 * switching to random stones and seven-stone patterns, and every ArrangeStone call also polls the
 * timed falling-stone spawn. RearrangeAllStones clears every tracked object, lays ten stones from
 * a given point and sends the robot to the first one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Awake publishes the single instance through current, and each stone and coin pool is reached
/// through its own current instance.
/// </summary>
public class StoneGeneratorCopy : MonoBehaviour
{
	#region Declarations
	/// <summary>
	/// falling has no case in ArrangeStone, so falling stones come only from ArrangeFallingStone.
	/// </summary>
	enum StoneType : int {normal = 0, fragile = 1, moving = 2, trap = 3, falling = 4};
	enum CoinType : int {one = 0, five = 1, ten = 2};
	
	/// <summary>
	/// Direction of the last stone laid, which ArrangeStone uses to pick the next stone's side.
	/// </summary>
	const int TOLEFT = 1;
	const int MIDDLE = 2;
	const int TORIGHT = 3;
	
	const int arrayCount = 12;
	/// <summary>
	/// Size of each of the four opening blocks; four blocks of four give the 16-entry queue.
	/// </summary>
	const int firstStoneCount = 4;
	
	/// <summary>
	/// Types a random pick chooses from, with falling left out; indices match the enum values, so
	/// Range(0, n) limits a pick to the first n types.
	/// </summary>
	StoneType[] stones = {StoneType.normal, StoneType.fragile, StoneType.moving, StoneType.trap};
	StoneType[] first = new StoneType[firstStoneCount];
	StoneType[] second = new StoneType[firstStoneCount];
	StoneType[] third = new StoneType[firstStoneCount];
	StoneType[] fourth = new StoneType[firstStoneCount];
	
	/// <summary>
	/// Rendered heights measured once in Start; RearrangeAllStones adds them to a stone's position
	/// to get the robot's target.
	/// </summary>
	float stoneHeightNormal;
	float stoneHeightFragile;
	float stoneHeightMoving;
	float stoneHeightTrap;
	
	/// <summary>
	/// Every stone, coin and falling stone activated here, so RearrangeAllStones can deactivate
	/// them all.
	/// </summary>
	List<GameObject> allObjects;
	
	/// <summary>
	/// Opening queue of 16 types in block order; Start lays entries 0 to 9 and StoneInvisible lays
	/// the rest.
	/// </summary>
	List<StoneType> allFirstStone = new List<StoneType>();
	
	Vector3 lastPosition = Vector3.zero;
	/// <summary>
	/// Starts at TOLEFT so the first stone lands in the middle.
	/// </summary>
	int lastDirection = TOLEFT;
	StoneType previousStone;
	
	StoneType[] stoneCombination1;
	StoneType[] stoneCombination2;
	StoneType[] stoneCombination3;
	StoneType[] stoneCombination4;
	StoneType[] stoneCombination5;
	/// <summary>
	/// Five seven-entry patterns of "type:coin" text, filled in Start.
	/// </summary>
	string[][] allStoneCombi;
	
	/// <summary>
	/// Horizontal screen edges in world units, taken from the orthographic camera.
	/// </summary>
	float xMin;
	float xMax;
	
	/// <summary>
	/// Number of StoneInvisible calls; it indexes the queue and times patterns and speed-ups.
	/// </summary>
	int stoneInvisibleCount = 0;
	
	public static StoneGeneratorCopy current;
	
	/// <summary>
	/// Camera speed step, added at every 35th count while currentSpeed is below maxSpeed.
	/// </summary>
	float speedVar = 0.005f;
	float currentSpeed = GameSetting.SPEED_LEVEL_1;
	float maxSpeed = 0.065f;
	
	/// <summary>
	/// Zero means no falling stone has been spawned yet.
	/// </summary>
	float lastTimeArrangeFallingStone = 0f;
	float lastFallingStoneY;
	
	float startTime;
	
	/// <summary>
	/// Set when a falling stone spawns; it blocks another spawn until
	/// SetFallingStoneBecameInvisible clears it.
	/// </summary>
	bool fallingStoneArranged = false;
	/// <summary>
	/// Latched on once the game height reaches the threshold; nothing here turns it off.
	/// </summary>
	bool isFallingStoneZone;
	#endregion
	
	#region Unity Function
	void Awake()
	{
		Debug.Log("StoneGenerator.Awake()");
		
		current = this;
		
		Camera cam = Camera.main;
		Vector3 position = cam.transform.position;
		// Half the visible width is the aspect times the orthographic half-height: aspect 0.5 and
		// size 10 give 5, so a camera at x = 0 sees -5 to 5.
		float width = cam.aspect * cam.orthographicSize;

		xMax = position.x + width;
		xMin = position.x - width;
		
		#region Arrange first stones
		
		// Block one is all normal stones.
		for(int i=0;i<first.Length;i++){
			int index = 0;
			first[i] = stones[index];
			allFirstStone.Add(first[i]);
		}
		
		// Blocks two to four open with their newest type (fragile, moving, trap) and then pick at
		// random among the types up to it, since Range's int upper bound is exclusive. A fragile
		// or trap right after a fragile or trap within the same block becomes normal.
		for(int i=0;i<second.Length;i++){
			int index = 1;
			if(i > 0){
				index = UnityEngine.Random.Range(0, 2);
				if((stones[index] == StoneType.trap || stones[index] == StoneType.fragile) && (second[i-1] == StoneType.trap || second[i-1] == StoneType.fragile)){
					index = 0;
				}
			}
			second[i] = stones[index];
			allFirstStone.Add(second[i]);
		}
		
		for(int i=0;i<third.Length;i++){
			int index = 2;
			if(i > 0){
				index = UnityEngine.Random.Range(0, 3);
				if((stones[index] == StoneType.trap || stones[index] == StoneType.fragile) && (third[i-1] == StoneType.trap || third[i-1] == StoneType.fragile)){
					index = 0;
				}
			}
			third[i] = stones[index];
			allFirstStone.Add(third[i]);
		}
		
		for(int i=0;i<fourth.Length;i++){
			int index = 3;
			if(i > 0){
				index = UnityEngine.Random.Range(0, 4);
				if((stones[index] == StoneType.trap || stones[index] == StoneType.fragile) && (fourth[i-1] == StoneType.trap || fourth[i-1] == StoneType.fragile)){
					index = 0;
				}
			}
			fourth[i] = stones[index];
			allFirstStone.Add(fourth[i]);
		}
		
		#endregion
	}
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("StoneGenerator.Start()");
		startTime = Time.time;
		lastTimeArrangeFallingStone = 0;
		
		Debug.Log("Time.time is " + Time.time);
		
		allObjects = new List<GameObject>();
		
		allStoneCombi = new string[5][];
        // Each entry is one stone: its type name, then the coin value it carries, where 0 gives no
        // coin.
        string[] stone5 = {"fragile:1", "fragile:1", "moving:5", "fragile:1", "fragile:1", "fragile:1", "moving:10"};
        string[] stone4 = {"normal:1", "normal:1", "fragile:1", "fragile:1", "fragile:1", "moving:5", "normal:0"};
        string[] stone3 = {"normal:1", "moving:0", "moving:1", "fragile:1", "fragile:1", "moving:5", "normal:0"};
        string[] stone2 = {"fragile:1", "fragile:1", "fragile:1", "fragile:1", "fragile:1", "fragile:1", "fragile:5"};
        string[] stone1 = {"moving:0", "moving:0", "moving:0", "moving:0", "moving:0", "moving:0", "moving:0"};
		
		allStoneCombi[0] = stone1;
		allStoneCombi[1] = stone4;
		allStoneCombi[2] = stone3;
		allStoneCombi[3] = stone2;
		allStoneCombi[4] = stone5;
		
		#region Arange first stones
		
		lastPosition.y = -0.8f;
		
		// Only queue entries 0 to 9 are laid here; StoneInvisible lays entries 10 to 15 later.
		int stoneArrangeCount = 10;
		
		for(int i=0;i<allFirstStone.Count;i++){
			if(i >= stoneArrangeCount){
				break;
			}
			
			ArrangeStone(allFirstStone[i]);
		}
		
		#endregion
		
		#region Calculate Stone Height
		
		// Each type's height comes from one pooled object's rendered bounds, and that object is
		// then deactivated again.
		GameObject normalStone = NormalStonePooler.current.GetPooledObject();
		GameObject fragileStone = FragileStonePooler.current.GetPooledObject();
        GameObject movingStone = MovingStonePooler.current.GetPooledObject();
        GameObject trapStone = TrapStonePooler.current.GetPooledObject();
		
		stoneHeightNormal = normalStone.renderer.bounds.size.y;
		stoneHeightFragile = fragileStone.renderer.bounds.size.y;
		stoneHeightMoving = movingStone.renderer.bounds.size.y;
		stoneHeightTrap = trapStone.renderer.bounds.size.y;
		
		normalStone.SetActive(false);
		fragileStone.SetActive(false);
		movingStone.SetActive(false);
		trapStone.SetActive(false);
	
		#endregion
		
		// Polls the falling-stone timer once here; later polls come from each ArrangeStone call.
		ArrangeFallingStone();
	}

	#endregion
	
	#region Internal Function
	
	void ArrangeFallingStone(){
		
		#region Check if height is over falling stone zone
			
		if(!isFallingStoneZone && GameState.GetGameHeight() >= GameSetting.START_FALLING_STONE_AT_HEIGHT){
			isFallingStoneZone = true;
		}
		
		if(!isFallingStoneZone){
			return;
		}
		
		#endregion
		
		bool arrangeStone = false;
		
		#region Logic to arrange stone
			
		// The first falling stone waits 30 seconds from Start. Later ones need 30 seconds since
		// the last spawn and the flag cleared. Because this check runs only when a stone is laid,
		// a spawn can come later than 30 seconds.
		if(lastTimeArrangeFallingStone == 0 && Time.time - startTime > 30){
			arrangeStone = true;
		}else if(lastTimeArrangeFallingStone != 0 && Time.time - lastTimeArrangeFallingStone > 30 && !fallingStoneArranged){
			arrangeStone = true;
		}
		
		#endregion
		
		#region Arrange falling stone
		
		if(arrangeStone){
			
			#region Logging
			
			fallingStoneArranged = true;
			
			lastTimeArrangeFallingStone = Time.time;
				
			Debug.Log(" -- ArrangeFallingStone -- ");
			
			#endregion
				
			GameObject stoneFalling = FallingStonePooler.current.GetPooledObject();
			stoneFalling.SetActive(true);
			
			AddObjectToList(stoneFalling);
			
			Camera cam = Camera.main;
		
			// The spawn point is 10 units above the camera's centre.
			lastFallingStoneY = cam.transform.position.y + 10;
		
			// Keeps 10% of the width clear on each side: with xMin -5 and xMax 5, padding is 1 and
			// x falls in -4 to 4.
			float padding = (xMax - xMin) * 0.2f * 0.5f;
			
			float nextRandomX = UnityEngine.Random.Range(xMin + padding, xMax - padding);
		
			stoneFalling.transform.position = new Vector3(nextRandomX, lastFallingStoneY, 0);
			
			lastFallingStoneY = stoneFalling.transform.position.y;
			
			// Sends the spawn x to the camera's ShowDanger handler.
			CameraScrollContinuously.current.SendMessage("ShowDanger", stoneFalling.transform.position.x);
		}
		
		#endregion
	}
	
	void SetFallingStoneBecameInvisible(){
		
		fallingStoneArranged = false;
		
	}
	
	/// <summary>
	/// Lays a stone with no coin.
	/// </summary>
	void ArrangeStone(StoneType type){
		ArrangeStone(type, 0);
	}
	
	/// <summary>
	/// Takes a stone of the given type from its pool, places it above lastPosition and makes it the
	/// new lastPosition. A coin is attached when coinValue is 1, 5 or 10.
	/// </summary>
	void ArrangeStone(StoneType type, int coinValue){
		
		#region Arrange stone
		
		GameObject go = null;
		
		switch(type){
			case StoneType.normal:
				go = NormalStonePooler.current.GetPooledObject();
				break;
			case StoneType.fragile:
				go = FragileStonePooler.current.GetPooledObject();
				break;
			case StoneType.moving:
				go = MovingStonePooler.current.GetPooledObject();
				break;
			case StoneType.trap:
				go = TrapStonePooler.current.GetPooledObject();
				break;
		}
		
		// A type with no case, such as falling, or a null from the pool leaves the layout and
		// lastPosition unchanged.
		if(go == null){
			return;
		}
		
		#region Adjust Stone
		
		// gapUp scales the stone's own height into its rise above the last stone; gapSide sets the
		// minimum side step from the last stone, in stone widths.
		float gapUp = 2f;
		float gapSide = 2f;
		
		switch(type){
			case StoneType.normal:
				gapUp = 2f;
				break;
			case StoneType.fragile:
				// A fragile stone narrower than 0.1 units has its scale reset to 1 before its size
				// is read below.
				if(go.renderer.bounds.size.x < 0.1f){
					go.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				gapUp = 1.3f;
				break;
			case StoneType.moving:
				gapUp = 3f;
				break;
			case StoneType.trap:
				gapUp = 1.5f;
				break;
		}
		
		#endregion
		
		float stoneWidth = go.renderer.bounds.size.x;
		float stoneHeight = go.renderer.bounds.size.y;
		
		Vector3 position = Vector3.zero;
		
		// A side stone always goes back to the middle, and a middle stone picks a side at random,
		// giving middle, side, middle, side.
		switch(lastDirection){
			case TOLEFT:
				lastDirection = MIDDLE;
				break;
			case MIDDLE:
				int[] sides = {TOLEFT, TORIGHT};
				lastDirection = sides[UnityEngine.Random.Range(0, 2)];
				break;
			case TORIGHT:
				lastDirection = MIDDLE;
				break;
		}
			
		switch(lastDirection){
			case TOLEFT:
				// The range runs from the left edge, kept half a stone in, to two widths left of
				// the last stone, and the clamp keeps the stone on screen. With xMin -5, width 1
				// and last x 0: -4.5 to -2.
				float leftPosition = xMin + stoneWidth/2;
				position.x = UnityEngine.Random.Range(leftPosition, lastPosition.x - stoneWidth * gapSide);
				if(position.x < leftPosition){
					position.x = leftPosition;
				}
				break;
			case MIDDLE:
				// Middle means world x = 0, not the camera's x.
				position.x = 0;
				break;
			case TORIGHT:
				float rightPosition = xMax - stoneWidth/2;
				position.x = UnityEngine.Random.Range(lastPosition.x + stoneWidth * gapSide, rightPosition);
				if(position.x > rightPosition){
					position.x = rightPosition;
				}
				break;
		}
		
		// With last y -0.8 and a normal stone 0.5 high: y = -0.8 + 0.5 * 2 = 0.2.
		position.y = lastPosition.y + stoneHeight * gapUp;
		position.z = 0;
		
		go.SetActive(true);
		
		AddObjectToList(go);
		
		go.transform.position = position;
		
		lastPosition = position;
		
		#endregion
		
		#region Arrange Coin
		
		if(coinValue > 0){
			GameObject coin = null;
			
			// Only 1, 5 and 10 have pools; any other positive value lays no coin.
			switch (coinValue) {
			case 1:
				coin = Coin1Pooler.current.GetPooledObject();
				break;
			case 5:
				coin = Coin5Pooler.current.GetPooledObject();
				break;
			case 10:
				coin = Coin10Pooler.current.GetPooledObject();
				break;
			}
				
			if(coin != null){
				coin.SetActive(true);
				AddObjectToList(coin);
				// The coin is handed the stone's transform to follow.
				coin.SendMessage("SetStoneTransformToFollow", go.transform);
			}
		}
		
		#endregion
		
		// Kept for the fragile/trap adjacency rule in StoneInvisible and RearrangeAllStones.
		previousStone = type;
		
		ArrangeFallingStone();
	}
	
	void AddObjectToList(GameObject go){
		allObjects.Add(go);
	}
	
	/// <summary>
	/// Runs each time a stone leaves the view and places one replacement. While the queue lasts
	/// each count takes the next queued stone, and after that most counts place one random stone.
	/// </summary>
	void StoneInvisible(){
		
		stoneInvisibleCount++;
		
		// Start laid queue entries 0 to 9, so the queue goes on from entry 10.
		if(stoneInvisibleCount + 9 < allFirstStone.Count){
			
			// With 16 entries, counts 1 to 6 lay entries 10 to 15, and from count 7 on the else
			// branch runs.
			ArrangeStone(allFirstStone[stoneInvisibleCount + 9]);
			
		}else{
			// Every 10th count from the queue's length on places a whole seven-stone pattern
			// instead of a single stone.
			if((stoneInvisibleCount - allFirstStone.Count) % 10 == 0){
				
				// For counts 7 to 15 the difference is negative, and C# remainders of -9 to -1 are
				// never zero, so the first pattern comes at count 16, then 26, 36 and on.
				int index = UnityEngine.Random.Range(0, allStoneCombi.Length);
				string[] stoneToArrange = allStoneCombi[index];
				
				for(int i=0;i<stoneToArrange.Length;i++){
					
					// An entry without both parts is skipped, and type text matching none of the
					// names lays a normal stone.
					string[] split = GameState.SplitString(stoneToArrange[i], ':');
					
					if(split != null && split.Length >= 2){
						string stoneType = split[0];
						int coinValue = GameState.StringToInt(split[1]);
						
						if(stoneType.Contains("fragile")){
							ArrangeStone(StoneType.fragile, coinValue);
						}else if(stoneType.Contains("moving")){
							ArrangeStone(StoneType.moving, coinValue);
						}else if(stoneType.Contains("trap")){
							ArrangeStone(StoneType.trap, coinValue);
						}else{
							ArrangeStone(StoneType.normal, coinValue);
						}
					}
					
				}
				
			}else{
			
				// Picks any of the four types, but a fragile or trap right after a fragile or trap
				// becomes normal.
				int index = UnityEngine.Random.Range(0, stones.Length);
				StoneType type = stones[index];
				
				if((type == StoneType.trap || type == StoneType.fragile) && (previousStone == StoneType.trap || previousStone == StoneType.fragile)){
					type = StoneType.normal;
				}
				
				ArrangeStone(type);
			}
			
			// Camera Increase Speed
			if(stoneInvisibleCount % 35 == 0){
				// Checked only outside the queue, at counts 35, 70 and on. The check comes before
				// the add, so the final step may end above maxSpeed.
				if(currentSpeed < maxSpeed){
					currentSpeed += speedVar;
					CameraScrollContinuously.SetCameraSpeed(currentSpeed);
				}
			}
			
		}
	}
	
	/// <summary>
	/// Deactivates every tracked object, lays ten new stones upward from firstStonePosition, then
	/// sends the robot to the first of them.
	/// </summary>
	private void RearrangeAllStones(Vector3 firstStonePosition){
		
		// Clearing the flag lets the ArrangeStone calls below spawn a new falling stone once 30
		// seconds have passed since the last one.
		SetFallingStoneBecameInvisible();
		
		#region Early clean up and remove all existing objects
		
		for(int i=0;i<allObjects.Count;i++){
			// Unity's bool test skips destroyed objects.
			if(allObjects[i] && allObjects[i].activeInHierarchy){
				allObjects[i].SetActive(false);
			}
		}
		
		// A new list tracks only what is laid from here on.
		allObjects = new List<GameObject>();
		
		#endregion
		
		lastPosition = firstStonePosition;

		// Vector3.zero marks the target as not yet found.
		Vector3 firstStone = Vector3.zero;
		
		int remainStoneCount = 10;
		int counter = 0;
		
		if(stoneInvisibleCount > allFirstStone.Count){
			
			// Resets the count to the queue length plus one. The next pattern then comes on the
			// ninth StoneInvisible call: counts 18 to 25 lay single stones and count 26 lays a
			// pattern.
			stoneInvisibleCount = allFirstStone.Count + 1;
			
			for(int i=0;i<remainStoneCount;i++){
				
				int index = UnityEngine.Random.Range(0, stones.Length);
				StoneType type = stones[index];

				if(i == 0){
					type = StoneType.normal;
				}
				
				if((type == StoneType.trap || type == StoneType.fragile) && (previousStone == StoneType.trap || previousStone == StoneType.fragile)){
					type = StoneType.normal;
				}
				
				ArrangeStone(type);
				
				if(firstStone == Vector3.zero){
					// The target is the first stone's position raised by that type's height,
					// measured in Start.
					firstStone = lastPosition;
					
					switch (type) {
					case StoneType.normal:
						firstStone.y += stoneHeightNormal;
						break;
					case StoneType.fragile: 
						
						firstStone.y += stoneHeightFragile;
						break;
					case StoneType.moving: 
						firstStone.y += stoneHeightMoving;
						break;
					case StoneType.trap: 
						firstStone.y += stoneHeightTrap;
						break;
					}
				}
			}
		}else{
		
			// Otherwise up to ten entries are laid from queue index stoneInvisibleCount, which
			// stays unchanged. The first entry is overwritten with normal in the queue itself.
			for(int i=stoneInvisibleCount;i <= allFirstStone.Count - 1;i++){
				if(counter >= remainStoneCount){
					break;
				}
				
				if(counter == 0){
					allFirstStone[i] = StoneType.normal;
				}
				
				ArrangeStone(allFirstStone[i]);
				
				if(firstStone == Vector3.zero){
					firstStone = lastPosition;
					
					switch (allFirstStone[i]) {
						case StoneType.normal:
							firstStone.y += stoneHeightNormal;
							break;
						case StoneType.fragile: 
							
							firstStone.y += stoneHeightFragile;
							break;
						case StoneType.moving: 
							firstStone.y += stoneHeightMoving;
							break;
						case StoneType.trap: 
							firstStone.y += stoneHeightTrap;
							break;
					}
				}
				
				counter++;
			}
			
			if(counter < remainStoneCount){
				// Fills up to ten stones with random ones; i is 0 only when no queue entry was
				// laid, which forces that first stone to normal.
				for(var i=counter;i<remainStoneCount;i++){
					
					int index = UnityEngine.Random.Range(0, stones.Length);
					StoneType type = stones[index];

					if(i == 0){
						type = StoneType.normal;
					}
						
					if((type == StoneType.trap || type == StoneType.fragile) && (previousStone == StoneType.trap || previousStone == StoneType.fragile)){
						type = StoneType.normal;
					}
					
					ArrangeStone(type);
					
					if(firstStone == Vector3.zero){
						firstStone = lastPosition;
						
						switch (type) {
							case StoneType.normal:
								firstStone.y += stoneHeightNormal;
								break;
							case StoneType.fragile: 
								
								firstStone.y += stoneHeightFragile;
								break;
							case StoneType.moving: 
								firstStone.y += stoneHeightMoving;
								break;
							case StoneType.trap: 
								firstStone.y += stoneHeightTrap;
								break;
                        }
                    }
                }
            }
		}
		
		// The robot is sent to the first stone's target through Unity messaging.
		RobotController.current.SendMessage("GoHere", firstStone);
	}

	#endregion

}
