/*
 * Places the entrance near the camera's left edge, a quarter of its own width inside, moves the
 * robot to the same x, and destroys the entrance once it leaves view.
 */
using UnityEngine;

public class EntrancePlacementScript : MonoBehaviour {
	
	void Start()
	{
		Vector3 pos = transform.position;
		Camera cam = Camera.main;
		Vector3 camPos = cam.transform.position;
		float width = (cam.aspect * cam.orthographicSize);
		float xMin = camPos.x - width;
		
		pos.x = xMin + (gameObject.renderer.bounds.size.x/4);
		
		transform.position = pos;

		if(RobotController.current){	
			Vector3 robotPos = RobotController.current.transform.position;
			robotPos.x = pos.x;
			RobotController.current.transform.position = robotPos;
		}
	}

	void OnBecameInvisible(){
		Destroy(gameObject);
	}
}
