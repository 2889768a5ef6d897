/*
 * Builds a warning naming the challenge already running. The name comes from the normal or bonus
 * name list, chosen by StaticsVariables.bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSave : MonoBehaviour
{
	public Text txt;

	public void RefreshPopUp()
	{
		if(!StaticsVariables.bonus)
		{
			txt.text = "You're already running the challenge : "+Defi.Name[Saves.GetChallengeRunning()]+".";
		}
		else
		{
			txt.text = "You're already running the challenge : "+Defi.NameBonus[Saves.GetChallengeBonusRunning()]+".";
		}
		txt.text += " If you play another challenge, the run will be deleted.";
	}
}
