/*
 * Shows or hides the credits popup object on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credits : MonoBehaviour {

    // Generic PopUp
    public GameObject popupCredits;
	public void ShowPopup(bool show)
	{
		popupCredits.SetActive (show);
	}
}
