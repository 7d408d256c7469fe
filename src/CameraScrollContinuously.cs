/*
 * Scrolls the camera upward at a shared static speed, awards score as the robot climbs, and keeps
 * a danger sign at the top edge while one is requested. Awake publishes the instance and
 * initialises GameState. Start resets the speed and score, records the robot's start height, and
 * stores the camera's horizontal bounds in the static xMin and xMax. Speed changes only through
 * the static setters. SetCameraSpeed is ignored while the red cape or timer power is active, but
 * SetCameraSpeedForRedCape always applies.
 */
using UnityEngine;

public class CameraScrollContinuously : MonoBehaviour {

	public const float speedStart = 0.02f;
	public static CameraScrollContinuously current;

	public GameObject dangerSign;

	private GameObject player;
	private float savedYScore;
	private static float speed = 0;

	private bool showDangerSign;
	private float dangerX;
	private float minLimit;
	public static float xMax, xMin;

	void ShowDanger(float xPos){
		dangerX = xPos;
		showDangerSign = true;
	}

	void HideDanger(){
		Vector3 pos = dangerSign.transform.position;
		pos.x = -20;
		dangerSign.transform.position = pos;
		showDangerSign = false;
	}

	void Awake(){
		current = this;
		Application.targetFrameRate = 60;
		GameState.init();
		dangerX = -20;

	}

	void Start ()
	{
		speed = 0;
		GameState.playerScore = 0;

		if(RobotController.current){
			player = RobotController.current.gameObject;
			minLimit = player.transform.position.y;
		}

		//Setting left and right bound of camera
		Camera cam = Camera.main;
		Vector3 pos = cam.transform.position;
 		// This is half the visible width, aspect times orthographicSize; for example, 1.5 × 5
 		// gives 7.5 units on each side of the camera.
 		float width = (cam.aspect * cam.orthographicSize);
	    xMax = pos.x + width;
		xMin = pos.x - width;
	}
	
	void Update ()
	{
		transform.Translate(new Vector3(0, speed*Time.timeScale, 0));
		if(showDangerSign){
			Vector3 pos = transform.position;
			pos.y += Camera.main.orthographicSize;
			pos.x = dangerX;
			pos.z = 0;
			dangerSign.transform.position = pos;
		}
	}

	void FixedUpdate ()
	{
		if(player){
			if(player.transform.position.y > minLimit){
				if(RobotController.IsGrounded()){ 
					// A score step is awarded once each time the grounded robot is more than 0.1
					// units above the last saved height, however much higher it is. Standing still
					// or descending adds nothing.
					if((player.transform.position.y - savedYScore) > 0.1f){
						savedYScore = player.transform.position.y;
						if(MainGameGUIManager.useDoubleScore){
							GameState.playerScore += GameSetting.INCREASE_SCORE_BY_THIS_AMOUNT * 2;
						}else{
							GameState.playerScore += GameSetting.INCREASE_SCORE_BY_THIS_AMOUNT;
						}
						GameState.SetGameHeight(Mathf.FloorToInt(player.transform.position.y * 1.29f));
					}
				}
			}
		}
	}

	public void increaseScore(int amount){
		GameState.playerScore += amount;
	}

	public static void SetCameraSpeedForRedCape(float speed){
		CameraScrollContinuously.speed = speed;
	}

	public static void SetCameraSpeed(float speed){
		if(!MainGameGUIManager.useRedCape && !MainGameGUIManager.useTimer){
			CameraScrollContinuously.speed = speed;
		}

	}

	public static float GetCameraSpeed(){
			return speed;
	}


}
