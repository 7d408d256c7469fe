/*
 * Publishes this pool through the static current field in Awake and creates the empty list the
 * inherited Start fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingStonePooler : NewObjectPoolerScript {

	public static MovingStonePooler current;
				
	// Use this for initialization
	void Awake () { 
		current = this; 
		
		pooledObjects = new List<GameObject>(); 
	}
	

}
