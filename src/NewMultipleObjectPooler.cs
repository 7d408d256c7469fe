/*
 * Prefills pooledAmount inactive instances, each copied from a randomly picked prefab in
 * pooledObject. Requests return the first inactive instance in list order; when every instance is
 * active, a new random copy is added if willGrow is set, otherwise null is returned.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewMultipleObjectPooler : MonoBehaviour {

	public GameObject[] pooledObject;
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
			GameObject obj = (GameObject) GameObject.Instantiate(pooledObject[GenerateRandomIndex()]); 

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
				// The object comes back still inactive, so the caller must activate it; until
				// then, later calls keep returning the same object.
				return pooledObjects[i];
			}
		}
		
		if (willGrow) {
			GameObject obj = (GameObject)GameObject.Instantiate(pooledObject[GenerateRandomIndex()]);
			pooledObjects.Add(obj);
			return obj;
		}

		
		return null;
	}

	int GenerateRandomIndex ()
	{
		// Random.Range with int arguments excludes the maximum, so a three-prefab array yields
		// indices 0 to 2.
		return Random.Range(0, pooledObject.Length);
	}
	

}
