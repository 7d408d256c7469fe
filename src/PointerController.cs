/*
 * Holds the single tutorial pointer; PointHere places it slightly below a spot, and HidePointer
 * parks it off screen at x -20.
 */
using UnityEngine;

public class PointerController : MonoBehaviour {

	public static PointerController current;

	void Awake ()
	{
		current = this;
	} 

	void PointHere (Vector3 position)
	{
		// Lowers the pointer by 40 percent of its own height: a height of 1 moves it down 0.4.
		position.y -= (renderer.bounds.size.y / 2.5f);
		transform.position = position;
	}

	void HidePointer ()
	{
		Vector3 position = transform.position;
		position.x = -20;
		transform.position = position;
	}
}
