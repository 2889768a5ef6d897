/*
 * Writes the best time for a challenge into one Text, choosing between the normal and bonus
 * highscore in Saves by the StaticsVariables.bonus flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HighScores : MonoBehaviour 
{
	public Text timeTxt;

	public void RefreshHighScores (int currentDefi)
	{

		if(!StaticsVariables.bonus)
        {
            // A stored value of 0 means no time yet and clears the text.
            if (Saves.GetHighscoreDefi(currentDefi) != 0)
            {
                // Normal times go through Helper.FormatSec instead of the rounded-seconds form
                // used in bonus mode.
                timeTxt.text = Helper.FormatSec(Saves.GetHighscoreDefi(currentDefi));

            }
            else
            {
                timeTxt.text = string.Empty;
            }
        }
        else
        {

			// Bonus times are rounded to two decimals with a unit suffix, e.g. 7.256 shows as
			// 7.26sec, with the separator of the current culture; German alone uses sek.
			if(Saves.GetHighscoreDefiBonus(currentDefi) != 0)
			{
                switch (Saves.GetLanguage())
                {
                    case "en":
                        timeTxt.text = Math.Round(Saves.GetHighscoreDefiBonus(currentDefi), 2) + "sec";
                        break;
                    case "fr":
                        timeTxt.text = Math.Round(Saves.GetHighscoreDefiBonus(currentDefi), 2) + "sec";
                        break;
                    case "es":
                        timeTxt.text = Math.Round(Saves.GetHighscoreDefiBonus(currentDefi), 2) + "sec";
                        break;
                    case "de":
                        timeTxt.text = Math.Round(Saves.GetHighscoreDefiBonus(currentDefi), 2) + "sek";
                        break;
                    case "it":
                        timeTxt.text = Math.Round(Saves.GetHighscoreDefiBonus(currentDefi), 2) + "sec";
                        break;
                    case "jp":
                        timeTxt.text = Math.Round(Saves.GetHighscoreDefiBonus(currentDefi), 2) + "sec";
                        break;
                    case "suede":
                        timeTxt.text = Math.Round(Saves.GetHighscoreDefiBonus(currentDefi), 2) + "sec";
                        break;
                    default:
                        timeTxt.text = Math.Round(Saves.GetHighscoreDefiBonus(currentDefi), 2) + "sec";
                        break;
                }
			}
			else
			{
				timeTxt.text = string.Empty;
			}
		}
	}




}
