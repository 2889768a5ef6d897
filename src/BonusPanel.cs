using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class BonusPanel : MonoBehaviour {

	public Text txtDefi;

	public HighScores high;

	public Image goldMedal, silverMedal, bronzeMedal;
	public Image previousArrow, nextArrow;

	public DefiImgGroup imgGrp;
	public MapLine mapLine;

	// PopupSave stuffs
	public GameObject PopupSave;

	// Unlock stuffs
	public Text textCoins;
	public Text unlockText, notEnoughCoinsText;

	public GameObject unlockObj;
	public GameObject iconeCoins, playButton;

	private Color colEnabledArrow = new Color(1f,1f,1f,1f); // Couleur de la flèche si on peut utiliser le bouton
	private Color colDisabledArrow = new Color(1f,1f,1f,0.5f); // Couleur de la flèche si on ne peut pas utiliser le bouton

	private static Dictionary<string, int> dicSlot;
	private static Dictionary<string, int> dicScore;

	public void RefreshUI()
	{
		// The name and the high scores below are indexed by the bonus ID.
		txtDefi.text = Defi.NameBonus[Saves.GetIDDefiBonus()]; // Récupère le nom du défi
		// Coroutines on this panel are stopped each refresh so none keep running across challenge
		// changes.
		StopAllCoroutines();
		high.RefreshHighScores(Saves.GetIDDefiBonus()); // Affiche les 3 meilleures scores de l'utilisateur pour ce bonus

		RefreshMedals();

		// Si l'ID + 1 défi est présent on active la flèche droite
		if(Saves.GetIDDefiBonus()+1 < Defi.DefiBonus.Length)
		{
			nextArrow.color = colEnabledArrow;
			nextArrow.gameObject.GetComponent<Button>().interactable = true;
		}else
		{
			nextArrow.color = colDisabledArrow;
			nextArrow.gameObject.GetComponent<Button>().interactable = false;
		}
		// Si l'ID - 1 défi est présent on active la flèche gauche
		if(Saves.GetIDDefiBonus()-1 >= 0)
		{
			previousArrow.color = colEnabledArrow;
			previousArrow.gameObject.GetComponent<Button>().interactable = true;
		}else
		{
			previousArrow.color = colDisabledArrow;
			previousArrow.gameObject.GetComponent<Button>().interactable = false;
		}

		mapLine.RefreshMapLevels(); // Place les images sur la map

		textCoins.text = Saves.GetCoins().ToString();
		
		if(Saves.GetIDDefiBonus() < Defi.DefiBonus.Length) // Si on a pas dépasser le nbre de défi
		{ // Vérifie si le défi est bien unlock ou pas
			if (!Saves.IsDefiBonusUnlock(Saves.GetIDDefiBonus())) 
			{ // Premier cas, on a pas débloqué le défi
				playButton.SetActive(false);
				unlockObj.SetActive(true);
				// Index 6 of the challenge's attributes row is its coin price, used both here and
				// in UnlockForCoins.
				if (Saves.GetCoins() >= Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6])
				{
					unlockText.gameObject.SetActive(true);
					notEnoughCoinsText.gameObject.SetActive(false);
					// Unknown languages and "jp" and "suede" fall back to English text.
					switch(Saves.GetLanguage())
					{
					case "fr":
						unlockText.text = "Débloque pour " + Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6];
						break;
					case "en":
						unlockText.text = "Unlock for " + Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6];
						break;
					case "es":
						unlockText.text =  "Desbloquea por " + Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6];
						break;
					case "jp":
						unlockText.text = "Unlock for " + Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6];
						break;
					case "de":
						unlockText.text = Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6]+" einlösen";
						break;
					case "it":
						unlockText.text = "Sblocca per " + Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6];
						break;
					case "suede":
						unlockText.text = "Unlock for " + Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6];
						break;
					default:
						unlockText.text = "Unlock for " + Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6];
						break;
					}
					iconeCoins.SetActive(true);
				}
				else
				{
					notEnoughCoinsText.gameObject.SetActive(true);
					// With an unlisted language the text is left as it was.
					switch(Saves.GetLanguage())
					{
					case "fr":
						notEnoughCoinsText.text = Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6] + "\npour débloquer le prochain challenge";
						break;
					case "en":
						notEnoughCoinsText.text = Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6] + "\nto go to the next challenge";
						break;
					case "es":
						notEnoughCoinsText.text =  Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6] +  "\npara desbloquear el próximo reto";
						break;
					case "it":
						notEnoughCoinsText.text =  Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6] +  "\nper sbloccare la partita seguente";
						break;
					case "de":
						notEnoughCoinsText.text =  Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6] +  "\num die nächste Herausforderung zu nehmen";
						break;
					case "jp":
						notEnoughCoinsText.text =  Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6] +  "\nto go to the next challenge";
						break;
					case "suede":
						notEnoughCoinsText.text =  Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6] +  "\nto go to the next challenge";
						break;
					default:
						break;
					}
					unlockText.gameObject.SetActive(false);
					iconeCoins.SetActive(false);
				}
			} else 
			{ // Second cas, le défi est bien débloqué
				unlockObj.SetActive (false);
				playButton.SetActive(true);
			}
		}
	}

	private void RefreshMedals()
	{
		int score = Saves.GetPointsDefiBonus(Saves.GetIDDefiBonus());
		// Indices 3, 4 and 5 are the bronze, silver and gold score thresholds, tested
		// independently, so a score of gold or more lights all three.
		if (score >= Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][3]) // Bronze
		{
			bronzeMedal.color = StaticsVariables.bronzeCol;
		} else 
		{
			bronzeMedal.color = StaticsVariables.medalBaseCol;
		}
		if (score >= Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][4]) // Silver
		{
			silverMedal.color = StaticsVariables.silverCol;
		} else 
		{
			silverMedal.color = StaticsVariables.medalBaseCol;
		}
		if (score >= Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][5]) // Gold
		{
			goldMedal.color = StaticsVariables.goldCol;
		} else 
		{
			goldMedal.color = StaticsVariables.medalBaseCol;
		}
	}

	public void NextDefi()
	{
		if(Saves.GetIDDefiBonus()+1 < Defi.DefiBonus.Length)
		{	
			Saves.SetIDDefiBonus (Saves.GetIDDefiBonus()+1);	
		}
		RefreshUI();
	}

	public void PreviousDefi()
	{
		if(Saves.GetIDDefiBonus()-1 >= 0)
		{	
			Saves.SetIDDefiBonus (Saves.GetIDDefiBonus()-1);
		}
		RefreshUI();
	}

	public void GoToGame()
	{
		// A saved run of a different bonus challenge opens a popup instead, so the run is not
		// overwritten silently.
		if (!Saves.IsRunningChaBonus ()) 
		{
			SceneManager.LoadScene ("Game");
		}else if (Saves.GetChallengeBonusRunning() == Saves.GetIDDefiBonus()) 
		{
			SceneManager.LoadScene ("Game");
			
		}else 
		{
            this.PopupSave.GetComponent<PopupSave> ().RefreshPopUp(); 
            this.PopupSave.SetActive (true);
		}
	}

	public void PlayPopupSave()
	{
		// The running bonus challenge is cleared first, then a new game loads.
		Saves.ClearRunningChaBonus();
		SceneManager.LoadScene ("Game");
	}

	public void RetourPopupSave()
	{
		this.PopupSave.SetActive (false);
	}

	public void UnlockForCoins()
	{
		// The challenge is unlocked before its price is removed, both at the same ID, and the coin
		// check is repeated here because the button may be pressed without a fresh refresh.
		if (Saves.GetCoins () >= Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6]) {
			Saves.UnlockDefiBonus (Saves.GetIDDefiBonus ());
			Saves.RemoveCoins (Defi.attributsDefiBonus[Saves.GetIDDefiBonus()][6]);
			RefreshUI ();
		}
	}

}
