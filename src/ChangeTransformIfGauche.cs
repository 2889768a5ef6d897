/*
 * Moves this UI element's anchored position to posGauche at start when Saves.IsGauche() is true.
 */
using UnityEngine;

public class ChangeTransformIfGauche : MonoBehaviour 
{
	public Vector2 posGauche;
	void Start()
	{
		if(Saves.IsGauche())
			gameObject.GetComponent<RectTransform>().anchoredPosition=posGauche;
	}
}
