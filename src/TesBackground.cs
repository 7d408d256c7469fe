/*
 * Stacks pooled background tiles upward at depth 6: Start places three tiles starting at y 4, each
 * one tile height above the previous, and each ReArrangeArray call adds one more above the top.
 * IncreaseSpeed raises the camera speed by the speed read in Awake, so with a starting speed s,
 * two calls give 3s.
 */
using UnityEngine;

public class TesBackground : MonoBehaviour {

	private float startX;

	private float yPos;

	private float gap;

	private int currentIdx = 0;
	private int count = 0;

	private Vector3 gapPos;
	private Vector3 currentPos;

	private float startY = 4f;
	private float startZ = 6f;

	private float speedVar;
	private float currentSpeed;
	private int currentLevel = 1;

	public static TesBackground current;

	void Awake() {
		current = this;
		yPos = startY;
		gap = Mathf.Abs(transform.position.y - startY);
		speedVar = CameraScrollContinuously.GetCameraSpeed();
		currentSpeed = CameraScrollContinuously.GetCameraSpeed();
	}

	void Start () {
		gapPos = Vector3.zero;
		startX = 0;
		GameObject go = BackgroundPooler.current.GetPooledObject("TesBackground.Start() 1");
		go.SetActive(true);
		go.transform.position = new Vector3(startX, startY, startZ);
		currentPos = go.transform.position;
		// gapPos is one tile's rendered height, so the tiles touch edge to edge.
		gapPos = new Vector3(0, go.renderer.bounds.size.y, 0);
		yPos += gap;

		GameObject go2 = BackgroundPooler.current.GetPooledObject("TesBackground.Start() 2");
		go2.SetActive(true);
		currentPos += gapPos;
		go2.transform.position = currentPos;
		yPos += gap;

		GameObject go3 = BackgroundPooler.current.GetPooledObject("TesBackground.Start() 3");
		go3.SetActive(true);
		currentPos += gapPos;
		go3.transform.position = currentPos;
	}

	void ReArrangeArray() {
		yPos += gap;
		currentPos += gapPos;

		GameObject go = BackgroundPooler.current.GetPooledObject("TesBackground.ReArrangeArray()");
		go.SetActive(true);
		go.transform.position = currentPos;
		
		count++;
	}

	void IncreaseSpeed() {
		currentLevel++;
		currentSpeed += speedVar;
		CameraScrollContinuously.SetCameraSpeed(currentSpeed);
	}
}
