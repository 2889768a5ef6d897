using UnityEngine;

public class SizeByPartOfScreen : MonoBehaviour {

	private RectTransform rT;

	public bool posLeft = true; // Définit de quel coté doit ce mettre le pad

	public float sizePadScreenDivisionWidth = 3.0f; // Définit 1/x de l'écran en largeur

	public float sizePadScreenDivisionHeight = 2.0f; // Définit 1/x de l'écran en hauteur
	
	private void Start () 
	{
		// With the handedness setting on, the configured side is flipped.
		if(Saves.IsGauche())
		{
			posLeft = !posLeft;
		}

		rT = GetComponent<RectTransform>();
		if (posLeft) 
		{
			// The position is relative to the anchor, so on a 1920x1080 screen with a divisor of 2
			// the y value is -1080+540 = -540.
			rT.anchoredPosition = 
				new Vector2(0.0f,-Screen.height+Screen.height/sizePadScreenDivisionHeight);
		} else 
		{
			rT.anchoredPosition = 
				new Vector2(Screen.width-Screen.width/sizePadScreenDivisionWidth,-Screen.height+Screen.height/sizePadScreenDivisionHeight);
		}
		// With divisors of 3 and 2 on a 1920x1080 screen the rect is 640x540.
		rT.sizeDelta = new Vector2 (Screen.width/sizePadScreenDivisionWidth,Screen.height/sizePadScreenDivisionHeight);
	}
}
