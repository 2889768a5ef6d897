/*
 * Shows the language-specific GameObject matching the language saved in Saves, hiding the other
 * six, and then asks every active TextTrad registered in StaticsVariables.listeTrad to refresh.
 * SetLanguage stores a new code and reapplies it, and the popup for choosing is toggled
 * separately.
 */
using UnityEngine;

public class Language : MonoBehaviour 
{
	public GameObject fr;
	public GameObject es;
    public GameObject de;
	public GameObject en;
    public GameObject suede;
    public GameObject jp;
    public GameObject it;
	public GameObject popupLanguage;

	void Start () 
	{

		// The chooser popup always starts hidden, whatever its state in the scene.
		popupLanguage.SetActive(false);
		RefreshLanguage();
	}
	
	
	private void RefreshLanguage ()
	{
        // Exactly one of the seven objects ends up active; any code other than the seven cases
        // shows English, the same as en.
        switch (Saves.GetLanguage())
        {
            case "en":
                fr.SetActive(false);
                es.SetActive(false);
                de.SetActive(false);
                en.SetActive(true);
                suede.SetActive(false);
                jp.SetActive(false);
                it.SetActive(false);

                break;
            case "fr":
                fr.SetActive(true);
                es.SetActive(false);
                de.SetActive(false);
                en.SetActive(false);
                suede.SetActive(false);
                jp.SetActive(false);
                it.SetActive(false);
                break;
            case "de":
                fr.SetActive(false);
                es.SetActive(false);
                de.SetActive(true);
                en.SetActive(false);
                suede.SetActive(false);
                jp.SetActive(false);
                it.SetActive(false);
                break;
            case "es":
                fr.SetActive(false);
                es.SetActive(true);
                de.SetActive(false);
                en.SetActive(false);
                suede.SetActive(false);
                jp.SetActive(false);
                it.SetActive(false);
                break;
            case "suede":
                fr.SetActive(false);
                es.SetActive(false);
                de.SetActive(false);
                en.SetActive(false);
                suede.SetActive(true);
                jp.SetActive(false);
                it.SetActive(false);
                break;
            case "jp":
                fr.SetActive(false);
                es.SetActive(false);
                de.SetActive(false);
                en.SetActive(false);
                suede.SetActive(false);
                jp.SetActive(true);
                it.SetActive(false);
                break;
            case "it":
                fr.SetActive(false);
                es.SetActive(false);
                de.SetActive(false);
                en.SetActive(false);
                suede.SetActive(false);
                jp.SetActive(false);
                it.SetActive(true);
                break;
            default:
                fr.SetActive(false);
                es.SetActive(false);
                de.SetActive(false);
                en.SetActive(true);
                suede.SetActive(false);
                jp.SetActive(false);
                it.SetActive(false);
                break;
        }

        // Only translations whose own GameObject is active are refreshed; inactive ones keep their
        // old text through this call.
        foreach (TextTrad tt in StaticsVariables.listeTrad)
        {
            if (tt.gameObject.activeSelf)
            {
                tt.Refresh();
            }
        }
	}

	public void SetLanguage(string language)
	{
		// Saving comes first because RefreshLanguage reads the code back from Saves rather than
		// taking it as an argument.
		Saves.SetLanguage(language);
		RefreshLanguage();
	}

	public void ShowPopUp(bool show)
	{
		// popupLanguage is already a GameObject, so .gameObject returns the same object.
		popupLanguage.gameObject.SetActive(show);
	}
}
