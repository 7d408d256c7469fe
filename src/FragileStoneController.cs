/*
 * Fragile stone that the robot is sent to by tapping, and that plays its crumble animation once
 * stepped on from above. When the robot touches it from below, inside is set and OnTriggerStay2D
 * keeps checking until the robot's bottom rises above the stone's pivot. At that point it sends
 * SetJump false and sets the Stepped animator flag; leaving sends SetJump true. For the first
 * fragile stone seen, the shared description marker is pointed at it and removed on the first tap.
 * When the stone leaves view it deactivates and, unless told not to, reports to StoneGenerator if
 * it is below the robot.
 */
using UnityEngine;

public class FragileStoneController : MonoBehaviour {

	Animator anim;
	bool inside;

	bool willSendMessageWhenInvisible = true;

	Transform timerTransform, timerText;
	bool isFirstTime;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		// The saved key and the session flag together limit the tutorial to one stone. The first
		// stone to start flips the flag, so later stones in the session skip the tutorial even
		// before the key is saved.
		if (!PlayerPrefs.HasKey (KeyNames.FIRST_FRAGILE_STONE) && !GameState.firstFragileStone) {
			GameState.firstFragileStone = !GameState.firstFragileStone;
			isFirstTime = true;
		}

		timerTransform = transform.GetChild(0);
		timerText = timerTransform.GetChild(0);
		timerText.parent = timerTransform;
		timerText.renderer.sortingLayerName = "threedtext";
	}

	void HideTimer(){
		timerTransform.gameObject.SetActive (false);
	}

	void ShowTimer(){
		timerTransform.gameObject.SetActive (true);
	}
		
	void SetCountdownTimer(int time){
		timerText.GetComponent<TextMesh> ().text = time.ToString ();
	}

	void OnBecameVisible(){
		if(isFirstTime){
			Vector3 pos = transform.position;
			pos.y += renderer.bounds.size.y;
			FragileStoneDescription.current.SendMessage("PointHere",pos);
			PlayerPrefs.SetInt(KeyNames.FIRST_FRAGILE_STONE, 1);
		}
	}

	void OnMouseDown(){
		//on mouse down this stone will be the next destination of the robot
		Vector3 pos = transform.position;
		pos.y += renderer.bounds.size.y;
		RobotController.current.SendMessage("JumpToPosition", pos);
		if(isFirstTime){
			isFirstTime = false;
			FragileStoneDescription.current.SendMessage("DestroyDescription");
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if(!RobotController.current.IsUsingRedCape()){
			if("Player".Equals(col.gameObject.tag)){
				//make sure he is stepping and not from below
				float colBottom = col.transform.position.y - col.renderer.bounds.size.y/2;
				if(colBottom > transform.position.y){
					RobotController.current.SendMessage("SetJump",false);
					BeenStepped();
					inside = false;
				}else{
					inside = true;
				}
			}
		}
		
	}

	void OnTriggerStay2D(Collider2D col){
		if(inside){
			if("Player".Equals(col.gameObject.tag)){
				//make sure he is stepping and not from below
				float colBottom = col.transform.position.y - col.renderer.bounds.size.y/2;
				if(colBottom > transform.position.y){
					RobotController.current.SendMessage("SetJump",false);
					BeenStepped();
					inside = false;
				}
			}
		}

	}
	
	void OnTriggerExit2D(Collider2D col){
		if("Player".Equals(col.gameObject.tag)){
			inside = false;
			RobotController.current.SendMessage("SetJump",true);
		}
	}

	void BeenStepped(){
		anim.SetBool("Stepped",true);
		anim.SetBool("Revive", false);
	}

	void Revive(){
		anim.SetBool("Revive",true);
		anim.SetBool("Stepped", false);
	}

	public void StartCrumbling(){
		gameObject.transform.localScale =new Vector3 (0.0001f,0.0001f,1);
	}

	#region Calling Back To Stone Generator

	void DontSendMessageWhenInvisible(){
		willSendMessageWhenInvisible = false;
	}

	#endregion

	#region EventHandling
	void OnBecameInvisible(){
		if(willSendMessageWhenInvisible && StoneGenerator.current){
			if(transform.position.y < RobotController.current.transform.position.y){
				StoneGenerator.current.SendMessage("StoneInvisible");
			}
		}
		gameObject.SetActive (false);
	}
	#endregion
}
