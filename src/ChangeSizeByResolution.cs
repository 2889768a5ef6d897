/*
 * Sets the local scale once at start from one of four inspector-set values, chosen by the main
 * camera's aspect ratio: 1.7 and up, 1.51 up to 1.7, 1.4 up to 1.51, or below 1.4.
 */
using UnityEngine;

public class ChangeSizeByResolution : MonoBehaviour {


	void Start () 
	{
		if(Camera.main.aspect>=1.7f)
		{
			// A Vector2 converts to a Vector3 with z set to 0, so each branch also zeroes the z
			// scale.
			transform.localScale=seizeNeuvieme;
		}
		else if(Camera.main.aspect>=1.51f)
		{
			transform.localScale=huitCentQuatreCentQuatresVingts;
		}
		else if(Camera.main.aspect>=1.4f)
		{
			transform.localScale=troisDemi;
		}
		else
		{
			transform.localScale=quatreTier;
		}
	}
	public Vector2 quatreTier;
	public Vector2 troisDemi;
	public Vector2 huitCentQuatreCentQuatresVingts;
	public Vector2 seizeNeuvieme;

	
}
