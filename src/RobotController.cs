using UnityEngine;

/// <summary>
/// The robot the player moves. It jumps toward the top of a tapped stone and stays in a jump until a
/// stone lands it; a moving stone carries it.
/// </summary>
public class RobotController : MonoBehaviour {

	public static RobotController current;

	public float jumpSpeed = 6f;

	private bool jump;
	private bool moving;
	private bool follow;
	private bool dead;
	private Vector3 target;

	void Awake () {
		current = this;
	}

	public static bool IsGrounded () {
		return current && !current.jump;
	}

	void JumpToPosition (Vector3 position) {
		// The run's first jump, and the first after a revive, starts the camera.
		if (CameraScrollContinuously.GetCameraSpeed() == 0) {
			CameraScrollContinuously.SetCameraSpeedForRedCape(CameraScrollContinuously.speedStart);
		}
		target = position;
		moving = true;
		jump = true;
	}

	void SetJump (bool isJumping) {
		jump = isJumping;
	}

	void StartFollow () {
		follow = true;
	}

	void UnfollowEverything () {
		follow = false;
	}

	public bool IsUsingRedCape () {
		return MainGameGUIManager.useRedCape;
	}

	void FixedUpdate () {
		if (dead) {
			return;
		}
		Vector3 position = transform.position;
		if (moving) {
			Vector3 to = target;
			// While carried, the stone sets x.
			if (follow) {
				to.x = position.x;
			}
			position = Vector3.MoveTowards(position, to, jumpSpeed * Time.deltaTime);
			moving = position != to;
		}
		if (IsUsingRedCape()) {
			// Flying: never left below the lower half of the view.
			Camera cam = Camera.main;
			float lowest = cam.transform.position.y - cam.orthographicSize * 0.5f;
			if (position.y < lowest) {
				position.y = lowest;
			}
		}
		transform.position = position;
	}

	void Die () {
		if (IsUsingRedCape() || dead) {
			return;
		}
		dead = true;
		Time.timeScale = 0;
		MainGameGUIManager.current.SendMessage("RobotDied");
	}

	void OnBecameInvisible () {
		// Out of the bottom of the view: the camera climbed on without it.
		if (transform.position.y < Camera.main.transform.position.y) {
			Die();
		}
	}

	void GoHere (Vector3 position) {
		transform.position = position;
		dead = false;
		moving = false;
		follow = false;
		jump = false;
	}
}
