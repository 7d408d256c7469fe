/*
 * Scrolls this renderer's texture vertically by speed each frame, wrapping the offset back below
 * 1.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour
{
	public static BackgroundScroller current;
	public float speed;
	private float pos;

	void Start(){
		current = this;
	}

	void Update ()
	{
		pos += speed;

		if(pos >= 1)
		{	pos--;
		}

		renderer.material.mainTextureOffset = new Vector2(0, pos);
	}

	private void OnMouseDown(){
	}
}
