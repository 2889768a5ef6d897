/*
 * Restarts level StaticsVariables.IDLevel through the scene's GameManager.
 */
using UnityEngine;

public static class GlobalFunctions {
	public static void EndOfGame(){
		GameObject.Find ("GameManager").GetComponent<GameManager>().Load (StaticsVariables.IDLevel);
	}
}
