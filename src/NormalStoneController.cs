/*
 * Handles a fixed stone. A click makes the robot jump onto its top. Trigger contacts turn the
 * robot's jump off once its bottom edge is above the stone's centre and turn it back on at exit.
 * The first stone created after the PlayerPrefs key is absent shows the pointer until clicked.
 * Leaving the screen deactivates the stone and tells the generator if the stone is below the
 * robot.
 */
using UnityEngine;

public class NormalStoneController : MonoBehaviour {

	private bool willSendMessageWhenInvisible = true;
	private bool isFirstTime;

	private bool inside;
	
	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey(KeyNames.FIRST_NORMAL_STONE))
		{
			// The key is written in Start, so stones started later in the same run see it and skip
			// the pointer.
			PlayerPrefs.SetInt(KeyNames.FIRST_NORMAL_STONE, 1);
			isFirstTime = true;
		}
	}
	
	void OnBecameVisible()
	{
		if(isFirstTime)
		{
			PointerController.current.SendMessage("PointHere", this.transform.position);
		}
	}

	void OnMouseDown()
	{
		Vector3 position = transform.position;

		// The target is the centre raised by one full height: centre y 2 and height 1 give 3.
		position.y += (renderer.bounds.size.y);

		RobotController.current.SendMessage("JumpToPosition", position);

		if (isFirstTime)
		{
			isFirstTime = false;
			
			PointerController.current.SendMessage("HidePointer"); 
		}
	}
	
	void OnTriggerEnter2D (Collider2D col)
	{
		if(!RobotController.current.IsUsingRedCape() && "Player".Equals(col.gameObject.tag))
		{
			float playerPositionY = col.transform.position.y - (col.renderer.bounds.size.y / 2.0f); 

			// Measured against the stone's centre, not its top edge.
			if (playerPositionY > transform.position.y)
			{
				RobotController.current.SendMessage("SetJump", false);
				inside = false;
			}
			else 
			{
				// Contact from below or the side arms inside, so trigger stay can catch the robot
				// rising above the centre later.
				inside = true;
			}
		}
	}
	
	void OnTriggerStay2D (Collider2D col)
	{
		if (inside && "Player".Equals(col.gameObject.tag))
		{
			float playerPositionY = col.transform.position.y - (col.renderer.bounds.size.y / 2.0f); 
			
			if (playerPositionY > transform.position.y)
			{
				RobotController.current.SendMessage("SetJump", false);
				inside = false;
			} 
		}
	}
	
	void OnTriggerExit2D (Collider2D col)
	{
		if("Player".Equals(col.gameObject.tag))
		{
			inside = false;
			// Jumping is enabled again on any exit by the player.
			RobotController.current.SendMessage("SetJump", true);
		}
	}

	void DontSendMessageWhenInvisible()
	{
		willSendMessageWhenInvisible = false;
	}

	void OnBecameInvisible()
	{
		if (willSendMessageWhenInvisible && StoneGenerator.current)
		{
			if (transform.position.y < RobotController.current.transform.position.y)
			{
				StoneGenerator.current.SendMessage("StoneInvisible");
			}
		}

		
		gameObject.SetActive(false); 
	}
}
