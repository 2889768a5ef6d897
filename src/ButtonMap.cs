using UnityEngine;

public class ButtonMap : MonoBehaviour {

	private int IDButton;

	/// <summary>
	/// Write-only, so IDButton stays 0 until set; set it before any click.
	/// </summary>
	public int SetIDButton
	{
		set {
			IDButton = value;
		}
	}

	public void OnClickButtonMap()
	{
		// Clicks pass to the parent's MapLine only if it has one; otherwise nothing happens.
		if (transform.parent.GetComponent<MapLine> ())
		{
			transform.parent.GetComponent<MapLine> ().ClickOnButton (IDButton);

		}
	}
}
