/*
 * Sets this object's Text to one of several per-language strings chosen by the saved language
 * code, falling back to en. While enabled, the component stays in the shared
 * StaticsVariables.listeTrad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TextTrad : MonoBehaviour
{
	protected Text text;
	[Multiline]
	public string fr;
	[Multiline]
	public string en;
	[Multiline]
	public string es;
	[Multiline]
	public string de;
	[Multiline]
	public string jp;
	[Multiline]
	public string suede;
	[Multiline]
	public string it;

	void Awake() {
		text = GetComponent<Text> ();
		StaticsVariables.listeTrad.Add (this);
		Refresh ();

	}

	void OnEnable()
	{
		// Awake has already added the instance on first activation, so this check avoids a
		// duplicate when OnEnable follows.
		if (StaticsVariables.listeTrad.Contains (this) == false) {
			StaticsVariables.listeTrad.Add (this);
		}
		Refresh ();
	}

	void OnDisable()
	{
		if (StaticsVariables.listeTrad.Contains (this)) {
			StaticsVariables.listeTrad.Remove (this);
		}
	}

	/// <summary>
	/// Virtual, so derived components can supply their own text.
	/// </summary>
	public virtual void Refresh()
	{
		switch(Saves.GetLanguage()) {
		case "fr":
			text.text = fr;
			break;
		case "en":
			text.text = en;
			break;
		case "es":
			text.text = es;
			break;
		case "de" :
			text.text = de;
			break;
		case "suede":
			text.text = suede;
			break;
		case "jp":
			text.text = jp;
			break;
		case "it":
			text.text = it;
			break;
		default:
			text.text = en;
			break;
		}
	}
}
