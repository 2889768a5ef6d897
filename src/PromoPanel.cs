/*
 * Shows this panel only on its first start ever and records that; DesactivateGO hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromoPanel : MonoBehaviour
{
	void Start()
	{
		if (Saves.HasViewPromoPanel ()) {
			gameObject.SetActive (false);
		
		} else {
			gameObject.SetActive (true);
			Saves.SetViewPromoPanel ();
		}
	}

	public void DesactivateGO()
	{
		gameObject.SetActive (false);
	}	
}
