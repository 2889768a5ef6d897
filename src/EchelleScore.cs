/*
 * Runs the end-of-challenge results screen. Awake first decides whether to offer a next challenge.
 * It then loads the stored points for the current challenge (regular or bonus) and the coin total,
 * and colours three medal images by comparing those points against thresholds in slots 3 to 5 of
 * the challenge's attribute row. If the last run earned points, a coroutine counts them into the
 * displayed total one by one, lighting medals and emitting particles as thresholds are crossed.
 * The getBronze, getSiver and getGold flags set in Awake stop the coroutine from re-announcing
 * medals already held. Awake then reports achievements and leaderboard scores and finally calls
 * Saves.EndOfChallenge, all while the coroutine is still in its initial wait.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Expects the Text, medal, particle, prefab and leaderboard references to be assigned in the
/// inspector, plus an AudioSource and RectTransform on the same object, since Awake and the
/// coroutine use them without null checks.
/// </summary>
public class EchelleScore : MonoBehaviour
{
    /// <summary>
    /// Medal flags: set in Awake from the stored score, then set again by Ascention as the count-up
    /// crosses each threshold, so each medal effect plays at most once per screen.
    /// </summary>
    bool getBronze;
    bool getSiver;
    bool getGold;
    public GameObject medailleB, medailleS, medailleG;
    public ParticleSystem pSMedals;
    /// <summary>
    /// Height of this object's RectTransform, read once in Awake.
    /// </summary>
    float yPanel;

    /// <summary>
    /// Index into Defi.attributsDefi when StaticsVariables.bonus is false, otherwise into
    /// Defi.attributsDefiBonus; every lookup in this class branches on the same flag.
    /// </summary>
    int IDDefi;

    public Text txtScoreToAdd;
    public Text txtScore;
    public GameObject newHighscore;
    public FillLeaderboard LB;

    /// <summary>
    /// Stored points for the challenge and coin total as read in Awake, before Saves.EndOfChallenge
    /// runs; lastCoins is the base the count-up adds to.
    /// </summary>
    int lastScore;
    int lastCoins;

    public AudioClip sonMedal;

    public GameObject soundPlayerPrefab;
    SoundPlayer sP;

    public GameObject nextButton;
    public Text nextText;

    /// <summary>
    /// Number of particles emitted each time a medal is gained.
    /// </summary>
    public int nbrePar = 20;

    void Awake()
    {
        // The next button appears only for a regular challenge that has a following entry in
        // Defi.Defis. The condition after this block is its exact complement, so exactly one of the
        // two branches runs.
        if (!StaticsVariables.bonus && Saves.GetIDDefi() + 1 < Defi.Defis.Length)
        {
            nextButton.SetActive(true);

            // If the following challenge is not yet unlocked, it is marked as the running
            // challenge so the next button leads into it.
            if (!Saves.IsDefiUnlock(Saves.GetIDDefi() + 1))
            {
                Saves.SetChallengeRunning(Saves.GetIDDefi() + 1);
            }

            // Selects the column of Defi.Name matching the language, from 0 for "en" to 6 for
            // "suede"; any unknown code falls back to column 0. The "jp" and "suede" cases keep
            // the English prefix and only take the name from their own column.
            switch (Saves.GetLanguage())
            {
                case "en":
                    nextText.text = "Next Challenge: " + Defi.Name[Saves.GetIDDefi() + 1][0];
                    break;

                case "fr":
                    nextText.text = "Prochain Challenge: " + Defi.Name[Saves.GetIDDefi() + 1][1];
                    break;

                case "de":
                    nextText.text = "Nächste Herausforderung: " + Defi.Name[Saves.GetIDDefi() + 1][2];
                    break;

                case "es":
                    nextText.text = "Próximo reto: " + Defi.Name[Saves.GetIDDefi() + 1][3];
                    break;

                case "it":
                    nextText.text = "Prossima partita: " + Defi.Name[Saves.GetIDDefi() + 1][4];
                    break;

                case "jp":
                    nextText.text = "Next Challenge: " + Defi.Name[Saves.GetIDDefi() + 1][5];
                    break;

                case "suede":
                    nextText.text = "Next Challenge: " + Defi.Name[Saves.GetIDDefi() + 1][6];
                    break;

                default:
                    nextText.text = "Next Challenge: " + Defi.Name[Saves.GetIDDefi() + 1][0];
                    break;
            }
        }

        if (StaticsVariables.bonus || Saves.GetIDDefi() + 1 >= Defi.Defis.Length)
        {
            nextButton.SetActive(false);
        }

        #region Medals and Score

        if (!StaticsVariables.bonus)
        {
            IDDefi = Saves.GetIDDefi();

            lastScore = Saves.GetPointsDefi(IDDefi);
        }
        else
        {
            IDDefi = Saves.GetIDDefiBonus();

            lastScore = Saves.GetPointsDefiBonus(IDDefi);
        }

        sP = Instantiate(soundPlayerPrefab).GetComponent<SoundPlayer>();

        lastCoins = Saves.GetCoins();

        // Only Italian gets its own label; every other language shares the default one.
        switch (Saves.GetLanguage())
        {
            case "it":
                txtScore.text = "Totale : " + lastCoins;
                break;

            default:
                txtScore.text = "Total : " + lastCoins;
                break;
        }

        // sizeDelta.y is the rect height only when the anchors do not stretch vertically;
        // otherwise it is the offset from the anchored size.
        yPanel = GetComponent<RectTransform>().sizeDelta.y;

        int[] medal;

        if (!StaticsVariables.bonus)
        {
            // Slots 3, 4 and 5 of the attribute row are the bronze, silver and gold thresholds;
            // Ascention reads the same slots.
            medal = new int[3] { Defi.attributsDefi[IDDefi][3], Defi.attributsDefi[IDDefi][4], Defi.attributsDefi[IDDefi][5] };
        }
        else
        {
            medal = new int[3] { Defi.attributsDefiBonus[IDDefi][3], Defi.attributsDefiBonus[IDDefi][4], Defi.attributsDefiBonus[IDDefi][5] };
        }

        #region Medals
        // Compares the stored points, not this run's points. Each medal is checked on its own, so
        // with thresholds 10/20/30 and a stored 25, bronze and silver light up and gold stays at
        // the base colour.
        if (lastScore >= medal[0])
        {
            medailleB.GetComponent<Image>().color = StaticsVariables.bronzeCol;
            getBronze = true;
        }
        else
        {
            medailleB.GetComponent<Image>().color = StaticsVariables.medalBaseCol;
        }

        if (lastScore >= medal[1])
        {
            medailleS.GetComponent<Image>().color = StaticsVariables.silverCol;
            getSiver = true;
        }
        else
        {
            medailleS.GetComponent<Image>().color = StaticsVariables.medalBaseCol;
        }

        if (lastScore >= medal[2])
        {
            medailleG.GetComponent<Image>().color = StaticsVariables.goldCol;
            getGold = true;
        }
        else
        {
            medailleG.GetComponent<Image>().color = StaticsVariables.medalBaseCol;
        }
        #endregion

        // Recomputes this run's points from attribute slots 1, 0 and 2 plus
        // StaticsVariables.tempsLastRun. Ascention repeats the same call, so both places must keep
        // the same arguments for the count-up to match this check.
        if (!StaticsVariables.bonus)
        {
            if (Helper.GetPointsDefi(Defi.attributsDefi[IDDefi][1], Defi.attributsDefi[IDDefi][0],
            Defi.attributsDefi[IDDefi][2], StaticsVariables.tempsLastRun) > 0)
            {
                DecompteScore();
            }
            else
            {
                // Every language branch sets the same empty text, so when the run earned nothing
                // the "+N" label is cleared and no count-up runs.
                switch (Saves.GetLanguage())
                {
                    case "en":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "fr":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "de":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "es":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "it":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "jp":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "suede":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    default:
                        txtScoreToAdd.text = string.Empty;
                        break;
                }
            }
        }
        else
        {
            if (Helper.GetPointsDefi(Defi.attributsDefiBonus[IDDefi][1], Defi.attributsDefiBonus[IDDefi][0],
            Defi.attributsDefiBonus[IDDefi][2], StaticsVariables.tempsLastRun) > 0)
            {
                DecompteScore();
            }
            else
            {
                switch (Saves.GetLanguage())
                {
                    case "en":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "fr":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "de":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "es":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "it":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "jp":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    case "suede":
                        txtScoreToAdd.text = string.Empty;
                        break;

                    default:
                        txtScoreToAdd.text = string.Empty;
                        break;
                }
            }
        }
        #endregion



        // Runs while the coroutine is still in its first 1.25 s wait, because StartCoroutine only
        // runs Ascention up to its first yield.
        HandleSocial();

        // Last step of Awake, after everything above has read the saved points, coins and IDs.
        Saves.EndOfChallenge();
    }

    /// <summary>
    /// Public entry point that starts the count-up. Awake calls it only when the run earned more
    /// than zero points. If it is called with zero or fewer, the loop ends on its first tick,
    /// because score starts at 1.
    /// </summary>
    public void DecompteScore()
    {

        StartCoroutine(Ascention());
    }

    /// <summary>
    /// Counts this run's points into the coin display, one point every 0.035 s after a 1.25 s
    /// pause. For 50 points, "+50" shows for 1.25 s, then 50 ticks bring "+49" down to "+0" in
    /// about 1.75 s. On each tick the medal checks run in order bronze, silver, gold, so one tick
    /// can award several medals.
    /// </summary>
    IEnumerator Ascention()
    {
        bool finish = false;
        int score = 0;
        int ptDefi = 0;

        if (!StaticsVariables.bonus)
        {
            ptDefi = Helper.GetPointsDefi(Defi.attributsDefi[IDDefi][1], Defi.attributsDefi[IDDefi][0],
            Defi.attributsDefi[IDDefi][2], StaticsVariables.tempsLastRun);
        }
        else
        {
            ptDefi = Helper.GetPointsDefi(Defi.attributsDefiBonus[IDDefi][1], Defi.attributsDefiBonus[IDDefi][0],
            Defi.attributsDefiBonus[IDDefi][2], StaticsVariables.tempsLastRun);
        }

        // Counts down from ptDefi while score counts up, so decompteTxtScore + score stays equal
        // to ptDefi.
        int decompteTxtScore = ptDefi;

        txtScoreToAdd.text = "+" + decompteTxtScore;

        yield return new WaitForSeconds(1.25f);

        while (!finish)
        {
            score += 1;

            decompteTxtScore -= 1;

            // The running total is only redrawn while it stays below 10000. Past that, the label
            // keeps its last value until the final tick rewrites it from Saves.GetCoins().
            if (lastCoins + score < 10000)
            {
                switch (Saves.GetLanguage())
                {
                    case "it":
                        txtScore.text = "Totale : " + (lastCoins + score);
                        break;

                    default:
                        txtScore.text = "Total : " + (lastCoins + score);
                        break;
                }
            }

            txtScoreToAdd.text = "+" + decompteTxtScore;

            // Bronze can only be gained here while the flag from Awake is still false. Each medal
            // block recolours its image, plays sonMedal and moves pSMedals to the medal's x
            // position, keeping its own y. It then tints the particles with the medal colour at
            // half alpha and emits nbrePar particles.
            if (!getBronze)
            {
                if (!StaticsVariables.bonus)
                {
                    // Compares this run's points (score) against the threshold. With a bronze
                    // threshold of 10, the effect fires on the tick where score reaches 10.
                    if (score >= Defi.attributsDefi[IDDefi][3])
                    {
                        sP.PlaySound(sonMedal);

                        getBronze = true;

                        medailleB.GetComponent<Image>().color = StaticsVariables.bronzeCol;

                        pSMedals.startColor = new Color(StaticsVariables.bronzeCol.r, StaticsVariables.bronzeCol.g, StaticsVariables.bronzeCol.b, 0.5f);
                        pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(medailleB.GetComponent<RectTransform>().anchoredPosition.x,
                            pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition.y);

                        pSMedals.Emit(nbrePar);
                    }
                }
                else
                {
                    if (score >= Defi.attributsDefiBonus[IDDefi][3])
                    {
                        sP.PlaySound(sonMedal);

                        getBronze = true;

                        medailleB.GetComponent<Image>().color = StaticsVariables.bronzeCol;

                        pSMedals.startColor = new Color(StaticsVariables.bronzeCol.r, StaticsVariables.bronzeCol.g, StaticsVariables.bronzeCol.b, 0.5f);
                        pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(medailleB.GetComponent<RectTransform>().anchoredPosition.x,
                            pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition.y);

                        pSMedals.Emit(nbrePar);
                    }
                }
            }

            // Silver is only checked once bronze is held, whether it was set in Awake or earlier
            // in this same tick.
            if (getBronze && !getSiver)
            {
                if (!StaticsVariables.bonus)
                {
                    if (score >= Defi.attributsDefi[IDDefi][4])
                    {
                        sP.PlaySound(sonMedal);

                        getSiver = true;

                        medailleS.GetComponent<Image>().color = StaticsVariables.silverCol;

                        pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(medailleS.GetComponent<RectTransform>().anchoredPosition.x,
                            pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                        pSMedals.startColor = new Color(StaticsVariables.silverCol.r, StaticsVariables.silverCol.g, StaticsVariables.silverCol.b, 0.5f);

                        pSMedals.Emit(nbrePar);
                    }
                }
                else
                {
                    if (score >= Defi.attributsDefiBonus[IDDefi][4])
                    {
                        sP.PlaySound(sonMedal);

                        getSiver = true;

                        medailleS.GetComponent<Image>().color = StaticsVariables.silverCol;

                        pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(medailleS.GetComponent<RectTransform>().anchoredPosition.x,
                            pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                        pSMedals.startColor = new Color(StaticsVariables.silverCol.r, StaticsVariables.silverCol.g, StaticsVariables.silverCol.b, 0.5f);

                        pSMedals.Emit(nbrePar);
                    }
                }
            }

            // Gold requires both earlier flags. With thresholds 10/20/30 and a stored score below
            // 10, the three effects fire on ticks 10, 20 and 30.
            if (getBronze && getSiver && !getGold)
            {
                if (!StaticsVariables.bonus)
                {
                    if (score >= Defi.attributsDefi[IDDefi][5])
                    {
                        sP.PlaySound(sonMedal);

                        getGold = true;

                        medailleG.GetComponent<Image>().color = StaticsVariables.goldCol;

                        pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(medailleG.GetComponent<RectTransform>().anchoredPosition.x,
                            pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                        pSMedals.startColor = new Color(StaticsVariables.goldCol.r, StaticsVariables.goldCol.g, StaticsVariables.goldCol.b, 0.5f);

                        pSMedals.Emit(nbrePar);
                    }
                }
                else
                {
                    if (score >= Defi.attributsDefiBonus[IDDefi][5])
                    {
                        sP.PlaySound(sonMedal);

                        getGold = true;

                        medailleG.GetComponent<Image>().color = StaticsVariables.goldCol;

                        pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(medailleG.GetComponent<RectTransform>().anchoredPosition.x,
                            pSMedals.gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                        pSMedals.startColor = new Color(StaticsVariables.goldCol.r, StaticsVariables.goldCol.g, StaticsVariables.goldCol.b, 0.5f);

                        pSMedals.Emit(nbrePar);
                    }
                }
            }

            // Final tick: the total is reread from Saves.GetCoins() instead of lastCoins + score.
            // At this point Awake has already called Saves.EndOfChallenge. The "+N" label is then
            // hidden.
            if (score >= ptDefi)
            {
                switch (Saves.GetLanguage())
                {
                    case "it":
                        txtScore.text = "Totale : " + Saves.GetCoins();
                        break;

                    default:
                        txtScore.text = "Total : " + Saves.GetCoins();
                        break;
                }
                txtScoreToAdd.gameObject.SetActive(false);

                // The flag is cleared before the banner is shown, so a later results screen does
                // not show it again unless something sets it anew.
                if (StaticsVariables.hasNewHighscore)
                {
                    StaticsVariables.hasNewHighscore = false;

                    newHighscore.SetActive(true);
                    newHighscore.GetComponent<Animator>().SetBool("Go", true);
                }


                finish = true;
            }

            // The tick sound rises in pitch by 0.005 per point and is never reset here: after 50
            // points it is 0.25 above where it started.
            GetComponent<AudioSource>().pitch += 0.005f;
            GetComponent<AudioSource>().Play();

            yield return new WaitForSeconds(0.035f);
        }
    }

    /// <summary>
    /// Only runs for regular challenges; bonus challenges report nothing. IDs 0 to 19 each report
    /// their achievement at 100 percent and submit to their leaderboard. Any other ID falls to the
    /// default case and reports neither. The achievement callbacks ignore the result.
    /// </summary>
    public void HandleSocial()
    {
        if (!StaticsVariables.bonus)
        {
            switch (IDDefi)
            {
                case 0:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_0", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_0");

                    break;

                case 1:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_1", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_1");

                    break;

                case 2:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_2", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_2");

                    break;

                case 3:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_3", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_3");

                    break;

                case 4:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_4", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_4");

                    break;

                case 5:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_5", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_5");

                    break;

                case 6:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_6", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_6");

                    break;

                case 7:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_7", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_7");

                    break;

                case 8:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_8", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_8");

                    break;

                case 9:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_9", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_9");

                    break;

                case 10:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_10", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_10");

                    break;

                case 11:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_11", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_11");

                    break;

                case 12:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_12", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_12");

                    break;

                case 13:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_13", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_13");

                    break;

                case 14:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_14", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_14");

                    break;

                case 15:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_15", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_15");

                    break;

                case 16:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_16", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_16");

                    break;

                case 17:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_17", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_17");

                    break;

                case 18:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_18", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_18");

                    break;

                case 19:
                    Social.ReportProgress("ACHIEVEMENT_ID_CHALLENGE_19", 100.0, (bool success) => { });
                    SetScoreAndLeaderboard("LEADERBOARD_ID_CHALLENGE_19");

                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Submits the stored highscore for IDDefi to the given leaderboard through Unity's Social API.
    /// It submits only when a highscore exists and the Google Play Games user is signed in. Only a
    /// successful report asks LB to display that leaderboard.
    /// </summary>
    void SetScoreAndLeaderboard(string idLB)
    {
        if (!StaticsVariables.bonus)
        {
            //ici, si on a bien un score enregistré
            if (Saves.HasHighscoreDefi(IDDefi) && GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
            {
                // The stored highscore is passed through Helper.SecondsToMilliseconds before
                // reporting, so the leaderboard receives the converted value, not the stored one.
                Social.ReportScore(Helper.SecondsToMilliseconds(Saves.GetHighscoreDefi(IDDefi)), idLB, (bool success) =>
                {
                    if (success)
                    {
                        LB.SetLeaderboard(idLB);
                    }

                });

            }
        }
        else
        {
            //ici, si on a bien un score enregistré
            if (Saves.GetHighscoreDefiBonus(IDDefi) != 0 && GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
            {
                // In the bonus branch a stored highscore of 0 counts as having no score, so
                // nothing is submitted.
                Social.ReportScore(Helper.SecondsToMilliseconds(Saves.GetHighscoreDefiBonus(IDDefi)), idLB, (bool success) =>
                {
                    if (success)
                    {
                        LB.SetLeaderboard(idLB);
                    }

                });

            }
        }
    }
}
