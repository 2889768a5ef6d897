/*
 * Hides itself at start unless the saved challenge ID is 1 and it was never viewed. With ID 1 it
 * records the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpRate : MonoBehaviour
{
	void Start()
	{
		if (Saves.HasViewRateNoirPanel ()) {
			DesactivePanel ();
		} 
		if (Saves.GetIDDefi () != 1) {
			DesactivePanel ();
		} else {
			Saves.SetViewRateNoir ();
		}
	}

	public void DesactivePanel()
	{
		gameObject.SetActive (false);
	}

	public void Rate()
	{
		Application.OpenURL ("market://details?id=com.BellaNix.Noir");
	}
}
