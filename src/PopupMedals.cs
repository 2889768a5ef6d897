/*
 * Medal-time popup for the saved normal challenge, hidden at start. Opening it refreshes the three
 * texts before showing them.
 */
using UnityEngine;
using UnityEngine.UI; 

public class PopupMedals : MonoBehaviour
{
	public GameObject popup;
	public Text txtBronze;
	public Text txtArgent;
	public Text txtOr;

	void Start()
	{
		popup.SetActive (false);
	}

	public void SetPopupActive(bool activeself)
	{
		if (activeself) {
			RefreshPopupText ();
		}
		popup.SetActive (activeself);

	}

	public void RefreshPopupText()
	{
		int id = Saves.GetIDDefi ();

		// Each time comes from Helper.GetTempsWithPoints with challenge attributes 1, 0 and 2,
		// plus attribute 3, 4 or 5 for txtBronze, txtArgent and txtOr, rounded to two decimals.
		txtBronze.text = System.Math.Round (Helper.GetTempsWithPoints (Defi.attributsDefi [id] [1], Defi.attributsDefi [id] [0], Defi.attributsDefi [id] [2], Defi.attributsDefi [id] [3]), 2)+" sec";
		txtArgent.text = System.Math.Round (Helper.GetTempsWithPoints (Defi.attributsDefi [id] [1], Defi.attributsDefi [id] [0], Defi.attributsDefi [id] [2], Defi.attributsDefi [id] [4]), 2)+" sec";
		txtOr.text = System.Math.Round (Helper.GetTempsWithPoints (Defi.attributsDefi [id] [1], Defi.attributsDefi [id] [0], Defi.attributsDefi [id] [2], Defi.attributsDefi [id] [5]), 2)+" sec";
	}
}
