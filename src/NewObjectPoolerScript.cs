/*
 * Prefills pooledAmount inactive copies of one prefab in Start. GetPooledObject scans the list for
 * the first inactive copy; if all copies are active, it adds and returns a new one when willGrow
 * is set, otherwise it returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewObjectPoolerScript : MonoBehaviour {

	public GameObject pooledObject;
	public int pooledAmount = 20;
	public bool willGrow = true;
	
	protected List<GameObject> pooledObjects;
	
	void Awake () {
		pooledObjects = new List<GameObject>();
	}

	void Start ()
	{
		for (int i = 0; i < pooledAmount; i++) 
		{ 
			GameObject obj = (GameObject) GameObject.Instantiate(pooledObject); 

			obj.SetActive(false);
			pooledObjects.Add(obj); 
		}
	}
	
	public GameObject GetPooledObject()
	{
		return GetPooledObject(string.Empty);
	}

	public GameObject GetPooledObject (string callFrom)
	{
		for (int i = 0; i < pooledObjects.Count; i++) {
			
			if(!pooledObjects[i].activeInHierarchy)
			{
				// The object is returned inactive; the caller activates it, which keeps the same
				// copy from being handed out twice.
				return pooledObjects[i];
			}
		}
		
		if (willGrow) {
			GameObject obj = (GameObject)GameObject.Instantiate(pooledObject);
			pooledObjects.Add(obj);
			return obj;
		}
		
		
		return null;
	}
}
