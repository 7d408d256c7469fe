/*
 * Publishes this random-prefab pool through current and creates the empty list that the inherited
 * Start fills.
 */
using System.Collections.Generic;

using UnityEngine;

public class TreeRightPooler : NewMultipleObjectPooler {
	
	public static TreeRightPooler current;

	// Use this for initialization
	void Awake () {
		current = this;
		
		pooledObjects = new List<GameObject>();
	}
	
}
