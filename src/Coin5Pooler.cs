/*
 * Publishes this pool through the static current field and creates the empty list the inherited
 * Start fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class Coin5Pooler : NewObjectPoolerScript {
	

	public static Coin5Pooler current;
	// Use this for initialization
	void Awake () {
		current = this;
		
		pooledObjects = new List<GameObject>();
	}
	
}
