/*
 * Hides this button at start once the save reports that ads are off.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveAdsButton : MonoBehaviour
{
	void Start()
	{
		if (!Saves.HasAds ()) {
			gameObject.SetActive (false);
		}
	}
}
