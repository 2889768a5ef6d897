/*
 * Refreshes the rotating image on each direct child, which must carry a DefiImg.
 */
using UnityEngine;

public class DefiImgGroup : MonoBehaviour 
{
	public void RefreshImgsDefi () 
	{
		for (int i = 0; i < this.transform.childCount; i++)
		{
			this.transform.GetChild(i).GetComponent<DefiImg>().RefreshImg();
		}
	}
}
