/*
 * Wraps a single level GameObject, readable and replaceable through its accessors.
 */
using UnityEngine;

public class Level {

	public GameObject lvl;
	public Level(GameObject level){
		lvl = level;
	}

	public void SetLevel(GameObject level){
		lvl = level;
	}
	public GameObject GetLevel(){
		return lvl;
	}


}
