/*
 * Shows the saved point total with a "pts" suffix in this object's Text, once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Points : MonoBehaviour
{
	void Start()
	{
		GetComponent<Text> ().text = Saves.GetPoints () + "pts";
	}
}
