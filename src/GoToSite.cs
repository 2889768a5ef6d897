/*
 * Button handler that opens a fixed website with Application.OpenURL.
 */
using UnityEngine;

public class GoToSite : MonoBehaviour 
{
	public void GoSite ()
	{
		Application.OpenURL("http://www.studio.example");
	}
}
