/*
 * Spins the object about z by speed degrees every frame, regardless of elapsed time.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	public float speed=3;

	void Update () 
	{
		transform.Rotate(new Vector3(0,0,speed));
	}
}
