/*
 * Drives the challenge selection panel: every change of the saved challenge id in Saves goes
 * through RefreshUI, which redraws the localized name, best time, medals, level images, navigation
 * arrows, map and coin-unlock offer. NextDefi, PreviousDefi and GoToDefi move the id within
 * bounds, UnlockForCoins buys the following challenge, and the remaining methods load the Game
 * scene or forward to other components.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DefiPanel : MonoBehaviour 
{
	public Text txtDefi;
	public HighScores high;

	public Image goldMedal;
	public Image silverMedal;
	public Image bronzeMedal;

	public Image previousArrow;
	public Image nextArrow;

	public DefiImgGroup imgGrp;

	public MapLine mapLine;

	public GameObject PopupSave;

	public Text textCoins;
	public Text unlockText;
	public Text notEnoughCoinsText;

	/// <summary>
	/// Arrows stay visible when disabled, drawn at half opacity.
	/// </summary>
	private Color colEnabledArrow = new Color(1f,1f,1f,1f);
	private Color colDisabledArrow = new Color(1f,1f,1f,0.5f);

	public GameObject unlockObj;
	public GameObject iconeCoins;


	public void RefreshUI ()
	{
        // Defi.Name columns are ordered en, fr, de, es, it, jp, suede; any other language falls
        // back to column 0.
        switch (Saves.GetLanguage())
        {
            case "fr":
                txtDefi.text = Defi.Name[Saves.GetIDDefi()][1];
                break;
            case "en":
                txtDefi.text = Defi.Name[Saves.GetIDDefi()][0];
                break;
            case "es":
                txtDefi.text = Defi.Name[Saves.GetIDDefi()][3];
                break;
            case "de":
                txtDefi.text = Defi.Name[Saves.GetIDDefi()][2];
                break;
            case "it":
                txtDefi.text = Defi.Name[Saves.GetIDDefi()][4];
                break;
            case "jp":
                txtDefi.text = Defi.Name[Saves.GetIDDefi()][5];
                break;
            case "suede":
                txtDefi.text = Defi.Name[Saves.GetIDDefi()][6];
                break;
            default:
                txtDefi.text = Defi.Name[Saves.GetIDDefi()][0];
                break;
        }
		

		// Stops only coroutines on this panel; the image rotations live on DefiImg children and
		// are restarted by RefreshImgsDefi.
		StopAllCoroutines();
		high.RefreshHighScores(Saves.GetIDDefi());
		RefreshMedals();
		imgGrp.RefreshImgsDefi();

		// Next is enabled only if a following challenge exists and is already unlocked; a locked
		// one is reached through the coin offer instead.
		if(Saves.GetIDDefi() + 1 < Defi.NbreDefi && Saves.IsDefiUnlock(Saves.GetIDDefi()+1))
		{
			nextArrow.color = colEnabledArrow;
			nextArrow.gameObject.GetComponent<Button>().interactable = true;
		}
		else
		{
			nextArrow.color = colDisabledArrow;
			nextArrow.gameObject.GetComponent<Button>().interactable = false;
		}


		// Previous only needs a lower index; earlier challenges are not checked for unlock here.
		if(Saves.GetIDDefi()-1 >= 0)
		{
			previousArrow.color = colEnabledArrow;
			previousArrow.gameObject.GetComponent<Button>().interactable = true;
		}
		else
		{
			previousArrow.color = colDisabledArrow;
			previousArrow.gameObject.GetComponent<Button>().interactable = false;
		}

		mapLine.RefreshMapLevels();

        textCoins.text = Saves.GetCoins().ToString();

        // The offer shows only when a next challenge exists and is still locked; otherwise
        // unlockObj is hidden.
        if (Saves.GetIDDefi() + 1 < Defi.Defis.Length)
		{
			if(!Saves.IsDefiUnlock(Saves.GetIDDefi()+1))
			{
				unlockObj.SetActive(true);

				// The price grows with the challenge reached: going from index n to n+1 costs
				// nbreCoinsForUnlock times n+1, e.g. 3 times the base price from index 2 to 3.
				if(Saves.GetCoins() >= StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi()+1))
				{
					unlockText.gameObject.SetActive(true);
					notEnoughCoinsText.gameObject.SetActive(false);
                    switch (Saves.GetLanguage())
                    {
                        case "fr":
                            unlockText.text = "Débloque pour " + StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1);
                            break;
                        case "en":
                            unlockText.text = "Unlock for " + StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1);
                            break;
                        case "es":
                            unlockText.text = "Desbloquea por " + StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1);
                            break;
                        case "jp":
                            unlockText.text = "Unlock for " + StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1);
                            break;
                        case "de":
                            // German places the price before the verb, unlike the other languages.
                            unlockText.text = StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1) + " einlösen";
                            break;
                        case "it":
                            unlockText.text = "Sblocca per "+ StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1);
                            break;
                        case "suede":
                            unlockText.text = "Unlock for " + StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1);
                            break;
                        default:
                            unlockText.text = "Unlock for " + StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1);
                            break;
                    }
					// The coin icon accompanies the price only in the affordable branch.
					iconeCoins.SetActive(true);
				}
				else
				{
				
					// Shows the same price as a target to reach; the default case leaves this text
					// as it was.
					notEnoughCoinsText.gameObject.SetActive(true);
                    switch (Saves.GetLanguage())
                    {
                        case "fr":
                            notEnoughCoinsText.text =  StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi()+1) + "\npour débloquer le prochain challenge";
                            break;
                        case "en":
                            notEnoughCoinsText.text = StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi()+1) + "\nto go to the next challenge";
                            break;
                        case "es":
                            notEnoughCoinsText.text = StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi()+1) + "\npara desbloquear el próximo reto";
                            break;
                        case "it":
                            notEnoughCoinsText.text = StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi()+1) + "\nper sbloccare la partita seguente";
                            break;
                        case "de":
                            notEnoughCoinsText.text = StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi()+1) + "\num die nächste Herausforderung zu nehmen";
                            break;
                        case "jp":
                            notEnoughCoinsText.text = StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi()+1) + "\nto go to the next challenge";
                            break;
                        case "suede":
                            notEnoughCoinsText.text = StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi()+1) + "\nto go to the next challenge";
                            break;
                        default:
                            break;
                    }
					unlockText.gameObject.SetActive(false);

					iconeCoins.SetActive(false);
				}
			}
			else
			{
				unlockObj.SetActive(false);
			}
		}
		else
		{
			
			unlockObj.SetActive(false);
		}
	}

	private void RefreshMedals ()
	{
		// Each medal is colored independently by comparing the best points with thresholds in
		// columns 3, 4 and 5 of attributsDefi for bronze, silver and gold.
		int pointsDefi = Saves.GetPointsDefi(Saves.GetIDDefi());
		if(pointsDefi >= Defi.attributsDefi[Saves.GetIDDefi()][3])
		{
			bronzeMedal.color = StaticsVariables.bronzeCol;
		}
		else
		{
			bronzeMedal.color = StaticsVariables.medalBaseCol;
		}

		if(pointsDefi >= Defi.attributsDefi[Saves.GetIDDefi()][4])
		{
			silverMedal.color = StaticsVariables.silverCol;
		}
		else
		{
			silverMedal.color = StaticsVariables.medalBaseCol;
		}

		if(pointsDefi >= Defi.attributsDefi[Saves.GetIDDefi()][5])
		{
			goldMedal.color = StaticsVariables.goldCol;
		}
		else
		{
			goldMedal.color = StaticsVariables.medalBaseCol;
		}

	}
	/// <summary>
	/// Applies the same unlock rule as the next arrow, so a call from a disabled button changes
	/// nothing; the panel redraws either way.
	/// </summary>
	public void NextDefi ()
	{
		if(Saves.GetIDDefi()+1 < Defi.NbreDefi && Saves.IsDefiUnlock(Saves.GetIDDefi()+1) )
		{

			Saves.SetIDDefi(Saves.GetIDDefi()+1);
			
		}

		
		RefreshUI();
	}

	public void PreviousDefi ()
	{
		// Stops at index 0; RefreshUI runs even when the id did not change.
		if(Saves.GetIDDefi()-1 >= 0)
		{

			Saves.SetIDDefi(Saves.GetIDDefi()-1);
		}

		
		
		RefreshUI();
	}

	public void GoToDefi (int idDefi)
	{
		// Ignores out-of-range or locked ids without redrawing, unlike NextDefi and PreviousDefi.
		if(idDefi >= 0 && idDefi < Defi.NbreDefi && Saves.IsDefiUnlock(idDefi))
		{

			Saves.SetIDDefi(idDefi);
			RefreshUI();
		}
	}

	public void GoToGame ()
	{
		// Loads the game scene without touching the running-challenge state kept in Saves.
		SceneManager.LoadScene("Game");
	}

	public void PlayPopupSave ()
	{
		// Unlike GoToGame, this clears the saved running challenge before loading the same scene.
		Saves.ClearRunningCha();
        SceneManager.LoadScene("Game");
	}

	public void RetourPopupSave()
	{
		// Only hides the popup; no saved state changes.
		PopupSave.SetActive(false);
	}

	public void UnlockForCoins ()
	{
        // Coins are spent only when the saved total covers the price that RefreshUI displays.
        if (Saves.GetCoins() >= StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1))
        {
            Saves.UnlockDefi(Saves.GetIDDefi() + 1);
            // The price is computed before the id advances, so it equals the amount RefreshUI
            // displayed; moving SetIDDefi above this would charge one step more.
            Saves.RemoveCoins( StaticsVariables.nbreCoinsForUnlock * (Saves.GetIDDefi() + 1));

            Saves.SetIDDefi(Saves.GetIDDefi() + 1);

            // Called after the index has advanced, so this marks the challenge just unlocked.
            Saves.SetChallengeRunning(Saves.GetIDDefi());

            RefreshUI();
        }
	}

	public void MovePerso ()
	{
		mapLine.StartCoroutinePerso();
	}
}
