/*
 * Moves the camera after the robot with smoothing and fixed bounds, and keeps the highest height
 * the grounded robot has reached as a score. Start takes the robot from RobotController.current
 * and records its starting height. On each physics step, TrackPlayer moves the camera toward the
 * robot only on an axis where the gap exceeds its margin. FixedUpdate then raises the score when
 * the grounded robot stands above both its start height and its previous best. If the smoothed
 * target falls below the lower bound, the splash scene loads instead of the camera moving. OnGUI
 * shows the score times ten, truncated.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraFollow : MonoBehaviour {

	public Vector2 maxXAndY;
	public Vector2 minXAndY;

	public GUIElement gui;

	public float xMargin = 1f; 
	public float yMargin = 1f;
	public float xSmooth = 8f; 
	public float ySmooth = 8f;

	private GameObject player;
	private float playerScore;
	private float minLimit;

	void Awake ()
	{
	}

	void Start ()
	{
		if(RobotController.current){
			player = RobotController.current.gameObject;
			minLimit = player.transform.position.y;
			Debug.Log("player is "+ player);
		}
	}

	bool CheckXMargin()
	{
		return Mathf.Abs(transform.position.x - player.transform.position.x) > xMargin;
	}

	bool CheckYMargin()
	{
		return Mathf.Abs(transform.position.y - player.transform.position.y) > yMargin;
	}

	void FixedUpdate ()
	{
		TrackPlayer ();

		if(player){
			if(player.transform.position.y > minLimit){
				if(RobotController.IsGrounded()){ 
					if(player.transform.position.y > playerScore){
						Debug.Log("player.transform.position.y is "+player.transform.position.y);
						playerScore = player.transform.position.y;
					} 
				}
			} 
		}

	}

	void TrackPlayer ()
	{
		float targetX = transform.position.x;
		float targetY = transform.position.y;

		if (CheckXMargin ())
			targetX = Mathf.Lerp(transform.position.x, player.transform.position.x, xSmooth * Time.deltaTime);

		if (CheckYMargin ())
			targetY = Mathf.Lerp(transform.position.y, player.transform.position.y, ySmooth * Time.deltaTime);

		if(targetY < minXAndY.y){
			Application.LoadLevel("splash");
		}else{
			targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
			targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);
			transform.position = new Vector3(targetX, targetY, transform.position.z);
		}

	}

	void OnGUI(){
		gui.guiText.text = "Score: "+((int)(playerScore*10)).ToString();
	}

	public void increaseScore(int amount){
		playerScore += amount;
	}

}
