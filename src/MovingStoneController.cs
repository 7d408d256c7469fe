/*
 * Moves a stone back and forth between one stone width left and right of its start, clamped to the
 * camera's scroll limits, with a one-second pause at each end. The player counts as landed only
 * once trigger stay sees their bottom edge at or above the stone's top; from then until trigger
 * exit, FixedUpdate drags the robot along. A qualifying first moving stone shows the description
 * marker until it is clicked. Going off screen deactivates the stone and notifies the stone
 * generator if the stone is below the robot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovingStoneController : MonoBehaviour {
	
	private Vector3 size; 
	private float minX;
	private float maxX;
	private bool toRight = true;
	private bool isPlayerHere;
	private Vector3 startingPosition;
	private Vector3 offset = Vector3.zero;
	
	private bool isAdd;
	private bool isFirstTime; 

	private bool visible;
	private bool move = true;

	private bool inside;
	private bool willSendMessageWhenInvisible = true;
	
	void Start () {
		startingPosition = transform.position;
		// The rendered width sets the travel on each side: start x 2 and width 1.5 give a range of
		// 0.5 to 3.5 before clamping.
		size = gameObject.renderer.bounds.size;
		
		minX = startingPosition.x - size.x;
		maxX = startingPosition.x + size.x;
		
		if (minX < CameraScrollContinuously.xMin)
		{
			minX = CameraScrollContinuously.xMin;
		}
		
		if (maxX > CameraScrollContinuously.xMax)
		{
			maxX = CameraScrollContinuously.xMax;
		}
		
		// The session flag is set at once, so a second stone starting before the PlayerPrefs key
		// is written on first visibility cannot also claim the tutorial.
		if (!PlayerPrefs.HasKey(KeyNames.FIRST_MOVING_STONE) && !GameState.firstMovingStone)
		{
			GameState.firstMovingStone = !GameState.firstMovingStone;
			isFirstTime = true;
		}
	}
	
	void OnBecameVisible()
	{ 
		if(isFirstTime)
		{
			Vector3 position = transform.position; 
			
			// The marker is placed one and a half stone heights above the stone's centre.
			position.y += (renderer.bounds.size.y * 1.5f); 
			
			MovingStoneDescription.current.SendMessage("PointHere", position); 
			
			PlayerPrefs.SetInt(KeyNames.FIRST_MOVING_STONE, 1);
		}
		
		visible = true;
		// Deactivation stops coroutines, so a StopMoving cut short could leave move false;
		// becoming visible again restores it.
		move = true; 
	} 
	
	void OnMouseDown()
	{
		Vector3 position = transform.position; 
		
		// The jump target is the stone's centre raised by its full height plus 0.4.
		position.y += (renderer.bounds.size.y + 0.4f); 
		
		RobotController.current.SendMessage("JumpToPosition", position); 
		
		if (isFirstTime)
		{
			isFirstTime = false;
			MovingStoneDescription.current.SendMessage("DestroyDescription");
		}
	}
	
	void Update()
	{				
		if (visible && move)
		{
			Vector3 position = transform.position;
			
			// The target is always the current far end; on arrival the pause starts and the
			// direction flips, and this frame's MoveTowards is a no-op because the stone is
			// already there.
			if (toRight)
			{
				position.x = maxX;
				
				if (transform.position.x >= maxX)
				{
					StartCoroutine(StopMoving()); 
					toRight = !toRight; 	
				}
			} 
			else 
			{
				position.x = minX;
				
				if (transform.position.x <= minX)
				{
					StartCoroutine(StopMoving()); 
					toRight = !toRight; 	
				} 
			}
			
			// Moves at 1 unit per second.
			transform.position = Vector3.MoveTowards(transform.position, position, 1 * Time.deltaTime);
		}
	}
	
	void FixedUpdate()
	{
		if(isPlayerHere)
		{
			Vector3 newPosition = RobotController.current.transform.position;
			
			// Only x is driven, so the robot keeps the horizontal distance from the stone it had
			// when it landed, while its y stays free.
			newPosition.x = transform.position.x - offset.x;
			
			RobotController.current.transform.position = newPosition;
		}
	}
	
	void OnTriggerEnter2D (Collider2D col)
	{
		// Entering only arms the landing check, which needs the contact to continue; it is skipped
		// while the red cape is in use.
		if(!RobotController.current.IsUsingRedCape() && "Player".Equals(col.gameObject.tag)) 
		{
			inside = true;
			RobotController.current.SendMessage("SetJump", false); 
		}
	}
	
	void OnTriggerStay2D (Collider2D col)
	{ 
		if (inside && "Player".Equals(col.gameObject.tag))
		{
			// Compares the player's bottom edge with the stone's top edge.
			float playerPositionY = col.transform.position.y - (col.renderer.bounds.size.y / 2.0f); 
			float stoneHeight = transform.position.y + (renderer.bounds.size.y / 2.0f); 

			if (playerPositionY >= stoneHeight)
			{
				// The offset is captured once, and clearing inside stops later stay events from
				// recapturing it.
				offset = transform.position - col.transform.position;
				isPlayerHere = true;
				RobotController.current.SendMessage("StartFollow");
				inside = false;
			}
		}
	}

	
	void OnTriggerExit2D (Collider2D col)  
	{
		if("Player".Equals(col.gameObject.tag))
		{
			inside = false;
			isPlayerHere = false;
			RobotController.current.SendMessage("UnfollowEverything");
		}
	}

	/// <summary>
	/// Called through SendMessage to stop this stone from reporting to the stone generator when it
	/// leaves the screen.
	/// </summary>
	void DontSendMessageWhenInvisible()
	{
		willSendMessageWhenInvisible = false;
	}

	void OnBecameInvisible()
	{
		if (willSendMessageWhenInvisible && StoneGenerator.current) {
			// Only stones below the robot are reported.
			if (transform.position.y < RobotController.current.transform.position.y) {
				StoneGenerator.current.SendMessage("StoneInvisible");
			}
		}
		visible = false;
		// Deactivating makes the stone available again to a pool, since pools hand out inactive
		// objects.
		gameObject.SetActive(false);
		isPlayerHere = false;
	}
	
	IEnumerator StopMoving()
	{
		move = false; 
		yield return new WaitForSeconds(1); 
		move = true; 
	}
}
