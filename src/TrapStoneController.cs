using UnityEngine;

/// <summary>
/// A stone that kills a robot landing on it, unless the red cape protects it.
/// </summary>
public class TrapStoneController : MonoBehaviour {

	private bool inside;

	void OnMouseDown()
	{
		Vector3 position = transform.position;

		position.y += (renderer.bounds.size.y);

		RobotController.current.SendMessage("JumpToPosition", position);
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if(!RobotController.current.IsUsingRedCape() && "Player".Equals(col.gameObject.tag))
		{
			// Landing is the robot's bottom edge above the stone's centre; from below, OnTriggerStay2D
			// waits for it.
			inside = true;
			OnTriggerStay2D(col);
		}
	}

	void OnTriggerStay2D (Collider2D col)
	{
		if (inside && "Player".Equals(col.gameObject.tag))
		{
			float playerPositionY = col.transform.position.y - (col.renderer.bounds.size.y / 2.0f);

			if (playerPositionY > transform.position.y)
			{
				inside = false;
				RobotController.current.SendMessage("Die");
			}
		}
	}

	void OnTriggerExit2D (Collider2D col)
	{
		if("Player".Equals(col.gameObject.tag))
		{
			inside = false;
		}
	}

	void OnBecameInvisible()
	{
		// Reports to the generator only when it left the view below the robot; back to the pool either way.
		if (StoneGenerator.current && transform.position.y < RobotController.current.transform.position.y)
		{
			StoneGenerator.current.SendMessage("StoneInvisible");
		}

		gameObject.SetActive(false);
	}
}
