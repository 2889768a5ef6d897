/*
 * Holds per-level editor data: a camera colour, mid-grey by default, and an integer list.
 */
using UnityEngine;

public class ParametersLevel : MonoBehaviour {

	public Color colorCamera = new Color (0.5f, 0.5f, 0.5f);
	public int[] listSons;
}
