/*
 * Shows one of two sets of localized strings in a UI Text: the inherited fr, en, es, de, suede, jp
 * and it strings, or the matching Gauche strings when Saves.IsGauche() is true. The component adds
 * itself to StaticsVariables.listeTrad and refreshes on Awake and each time it is enabled. A
 * language code matching no case shows the en string of the chosen set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTradGauche : TextTrad 
{
	[Multiline]
	public string frGauche;
	
	[Multiline]
	public string enGauche;

	[Multiline]
	public string esGauche;
		
	[Multiline]
	public string deGauche;

		[Multiline]
	public string jpGauche;

	[Multiline]
	public string suedeGauche;

	[Multiline]
	public string itGauche;

	void Awake()
	{
		text=GetComponent<Text>();

		StaticsVariables.listeTrad.Add(this);

		Refresh();
		
	}

	void OnEnable()
	{
		// Awake has already added the component before its first OnEnable, so the check keeps it
		// from being listed twice.
		if(!StaticsVariables.listeTrad.Contains(this))
		{
			StaticsVariables.listeTrad.Add(this);
		}
		Refresh();
	}

	public override void Refresh()
	{
		if(!Saves.IsGauche())
		{
		switch(Saves.GetLanguage())
		{
			case "fr":
				text.text=fr;
				break;

			case "en":
				text.text=en;
				break;

			case "es":
				text.text=es;
				break;

			case "de":
				text.text=de;
				break;

            case "suede":
                text.text=suede;
                break;

            case "jp":
                text.text=jp;
                break;

            case "it":
                text.text=it;
                break;

			default:
				text.text=en;
				break;
		}
		}
		else
		{
		switch(Saves.GetLanguage())
		{
			case "fr":
				text.text=frGauche;
				break;

			case "en":
				text.text=enGauche;
				break;

			case "es":
				text.text=esGauche;
				break;

			case "de":
				text.text=deGauche;
				break;

            case "suede":
                text.text=suedeGauche;
                break;

            case "jp":
                text.text=jpGauche;
                break;

            case "it":
                text.text=itGauche;
                break;

			default:
				text.text=enGauche;
				break;
		}
		}
	}
}
