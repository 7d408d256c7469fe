/*
 * Falling stone that turns on its physics when seen, hides the danger sign, and deactivates and
 * notifies StoneGenerator when it leaves view. It kills the robot only when all of these hold: the
 * robot is below the stone, no cape is active, the stone's ground check finds nothing, and
 * gonnaDie is still set. A non-player collider entering clears gonnaDie, and one leaving sets it
 * again.
 */
using UnityEngine;

public class FallingStoneController : MonoBehaviour {

	bool visible = false;
	public Transform groundCheck;
	public LayerMask whatIsGround;

	bool gonnaDie = true;

	void OnBecameVisible(){
		visible = true;
		rigidbody2D.isKinematic = false;
		CameraScrollContinuously.current.SendMessage("HideDanger");
	}

	void OnBecameInvisible(){
		visible = false;
		rigidbody2D.isKinematic = true;
		gameObject.SetActive(false);
		StoneGenerator.current.SendMessage("SetFallingStoneBecameInvisible");
	}

	void OnTriggerEnter2D(Collider2D col){
		if(!"Player".Equals(col.gameObject.tag)){
			gonnaDie = false;
		}

		if(!RobotController.current.IsUsingRedCape()){
			if("Player".Equals(col.gameObject.tag)){
				bool grounded = Physics2D.OverlapCircle(groundCheck.position, 0.02f, whatIsGround);
				if(gonnaDie && (!grounded)){
					if(col.transform.position.y < transform.position.y){
						RobotController.current.SendMessage("Die");
					}
				}
			}

		}  
	}

	void OnTriggerExit2D(Collider2D col){
		if(!"Player".Equals(col.gameObject.tag)){
			gonnaDie = true;
		}
	}
}
