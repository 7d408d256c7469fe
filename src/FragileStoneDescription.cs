/*
 * Singleton marker that other scripts move to a position and later destroy.
 */
using UnityEngine;

public class FragileStoneDescription : MonoBehaviour {

	public static FragileStoneDescription current;

	void Awake(){
		current = this;
	}

	void PointHere (Vector3 position) {
		transform.position = position;
	}
	
	void DestroyDescription(){
		Destroy (gameObject);
	}
}
