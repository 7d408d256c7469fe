/*
 * Holds the single tutorial label that moving stones place with PointHere and remove with
 * DestroyDescription.
 */
using UnityEngine;

public class MovingStoneDescription : MonoBehaviour {

	public static MovingStoneDescription current;

	void Awake ()
	{ 
		current = this; 
	} 

	void PointHere (Vector3 position) 
	{ 
		transform.position = position; 
	} 

	void DestroyDescription()
	{
		Destroy(this.gameObject);
	}
}
