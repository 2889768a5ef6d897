/*
 * Polls StaticsVariables.menuCurrentLevel every frame and, when it changes, loads the matching
 * screenshot sprite from Resources into this Image.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 

public class ScreenCurrentLevelImg : MonoBehaviour
{
	Image img;
	/// <summary>
	/// Starting at -1 forces the first Update to load an image.
	/// </summary>
	int currentIDLevel = -1;
	// Use this for initialization
	void Start ()
	{
		img = GetComponent<Image> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (currentIDLevel != StaticsVariables.menuCurrentLevel) 
		{
			ChangeImage ();
			currentIDLevel = StaticsVariables.menuCurrentLevel;
		}
	}

	void ChangeImage(){
		
		string txt = StaticsVariables.menuCurrentLevel.ToString();
		// Pads to four digits: level 7 loads Shots/Shot_Level_0007, and five or more digits are
		// used unchanged.
		if (txt.Length == 1) {
			txt = "000" + txt;
		} else if (txt.Length == 2) {
			txt = "00" + txt;
		} else if (txt.Length == 3) {
		txt = "0" + txt;
		}
		this.img.sprite = Resources.Load<Sprite>("Shots/Shot_Level_"+txt);	
	}
}
