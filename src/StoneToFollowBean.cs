/*
 * Holds a Transform, a Vector3 offset and a boolean flag, each behind a plain getter and setter
 * with no checks.
 */
using UnityEngine;

public class StoneToFollowBean {

	/// <summary>
	/// Stored as given, so null is accepted.
	/// </summary>
	private Transform transform;
	private Vector3 offset;
	private bool isAdd;



	public Transform GetTransform()
	{
		return transform;
	}

	public void SetTransform(Transform _transform)
	{
		transform = _transform;
	}

	public Vector3 GetOffset()
	{
		return offset;
	}

	public void SetOffset(Vector3 _offset)
	{
		offset = _offset;
	}

	public bool GetIsAdd()
    {
		return isAdd;
	}

	public void SetIsAdd(bool _isAdd)
    {
		isAdd = _isAdd;
	}
}
