/*
 * Publishes this pool through the static current field and creates the empty list the inherited
 * Start fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalStonePooler : NewObjectPoolerScript {
	

	public static NormalStonePooler current;
	// Use this for initialization
	void Awake () {
		current = this;
		
		pooledObjects = new List<GameObject>();
	}
	
}
