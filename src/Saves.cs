/*
 * Stores player progress and settings in PlayerPrefs through static get/set pairs, each bound to a
 * fixed key or to a prefix followed by a challenge or level number. Most getters return a default
 * when their key is missing (0, -1, NaN or false), and several boolean getters also write that
 * default on first read. EndOfChallenge links the pieces: it reads the current challenge ID,
 * scores the last run, adds only the improvement to the global points, credits coins and unlocks
 * the next regular challenge. Separate key sets hold the level, time and per-level splits of a
 * regular or bonus run in progress, and the Clear methods delete them.
 */
using UnityEngine;

public static class Saves
{
    /// <summary>
    /// Key names and prefixes. A number is appended to a prefix, so prefixDefi with 3 gives
    /// "Defi_3". Changing any value leaves data already saved under the old key unread.
    /// </summary>
    private static string userPts = "userPts";
    private static string ptsDefi = "defiPts";
    private static string prefixDefi = "Defi_";
    private static string prefixUnlock = "Unlock_";
    private static string prefixTimePerLevels = "tPL";
    private static string prefixTimeEachLevel = "TimeEachLevel_";
    private static string prefixTimeEachLevelBonus = "TimeEachLevelBonus_";
    private static string coin = "coin";
    private static string IDdefiStr = "IDDefi";
    private static string IDdefiBonusStr = "IDDefiBonus";
    private static string ptsDefiBonus = "ptsDefiBonus";
    private static string prefixDefiBonus = "DefiBonus_";
    private static string prefixUnlockBonus = "UnlockBonus_";
    private static string prefixTimePerLevelsBonus = "tPLBonus_";
    private static string prefixShowHowTo = "showHowTo";
    private static string prefixGauche = "gauche";

    /// <summary>
    /// Chooses the regular or bonus tables from StaticsVariables.bonus and scores
    /// StaticsVariables.tempsLastRun for the challenge whose ID is stored.
    /// </summary>
    public static void EndOfChallenge()
    {
        if (!StaticsVariables.bonus)
        {
            // Passes attribute columns 1, 0 and 2 of the current challenge's row, in that order,
            // together with the run time; Helper.GetPointsDefi defines what they mean.
            int nbrePoints = Helper.GetPointsDefi(Defi.attributsDefi[GetIDDefi()][1],
                                                  Defi.attributsDefi[GetIDDefi()][0],
                                                  Defi.attributsDefi[GetIDDefi()][2],
                                                  StaticsVariables.tempsLastRun);
            // Only the gain over the stored best goes into the global points, so replaying a
            // challenge cannot count the same points twice. For example, a best of 40 and a new
            // score of 55 adds 15 and stores 55.
            if (nbrePoints > GetPointsDefi(GetIDDefi()))
            {
                int actuelllePointsDefi = nbrePoints - GetPointsDefi(GetIDDefi());
                AddPoints(actuelllePointsDefi);
                SetPointDefi(GetIDDefi(), nbrePoints);
            }
            // Coins are credited with the full score of every run, whether or not it improved the
            // best.
            AddCoins(nbrePoints);

            // Unlocks the next challenge only if one exists. With NbreDefi 5 and current ID 4,
            // nothing is unlocked.
            if (Defi.NbreDefi > GetIDDefi() + 1)
            {
                if (!IsDefiUnlock(GetIDDefi() + 1))
                {
                    UnlockDefi(GetIDDefi() + 1);
                }
            }
        } else
        {
            // The bonus branch mirrors the regular one but uses the bonus keys and tables, and it
            // unlocks nothing.
            int nbrePoints = Helper.GetPointsDefi(Defi.attributsDefiBonus[GetIDDefiBonus()][1],
                                                  Defi.attributsDefiBonus[GetIDDefiBonus()][0],
                                                  Defi.attributsDefiBonus[GetIDDefiBonus()][2],
                                                  StaticsVariables.tempsLastRun);
            if (nbrePoints > GetPointsDefiBonus(GetIDDefiBonus()))
            {
                int actuelllePointsDefi = nbrePoints - GetPointsDefiBonus(GetIDDefiBonus());
                AddPoints(actuelllePointsDefi);
                SetPointDefiBonus(GetIDDefiBonus(), nbrePoints);
            }
            AddCoins(nbrePoints);
        }
    }

    /// <summary>
    /// Returns 0 when nothing is stored. HasHighscoreDefi tells an unset score apart from a real 0.
    /// </summary>
    public static float GetHighscoreDefi(int numDefi)
    {
        if (PlayerPrefs.HasKey(prefixDefi + numDefi))
            return PlayerPrefs.GetFloat(prefixDefi + numDefi);
        return 0;
    }

    public static bool HasHighscoreDefi(int numDefi)
    {
        return PlayerPrefs.HasKey(prefixDefi + numDefi);
    }

    public static void SetHighscoreDefi(int numDefi, float highscore)
    {
        PlayerPrefs.SetFloat(prefixDefi + numDefi, highscore);
    }

    /// <summary>
    /// Only a stored value of exactly 1 counts as unlocked. A missing key or any other value means
    /// locked.
    /// </summary>
    public static bool IsDefiUnlock(int numDefi)
    {
        if (PlayerPrefs.HasKey(prefixUnlock + numDefi))
        {
            if (PlayerPrefs.GetInt(prefixUnlock + numDefi) == 1)
                return true;
            else
                return false;
        }
        return false;
    }

    public static void UnlockDefi(int numDefi)
    {
        PlayerPrefs.SetInt(prefixUnlock + numDefi, 1);
    }

    /// <summary>
    /// Overwrites the global point total, whereas AddPoints adds to it.
    /// </summary>
    public static void SetScore(int score)
    {
        PlayerPrefs.SetInt(userPts, score);
    }

    /// <summary>
    /// A missing key counts as 0, so the first call stores nbrePoint itself as the total.
    /// </summary>
    public static void AddPoints(int nbrePoint)
    {
        if (PlayerPrefs.HasKey(userPts))
        {
            PlayerPrefs.SetInt(userPts, PlayerPrefs.GetInt(userPts) + nbrePoint);
        }
        else
        {
            PlayerPrefs.SetInt(userPts, nbrePoint);
        }
    }

    /// <summary>
    /// Returns 0 and logs a message when no total has been stored yet.
    /// </summary>
    public static int GetPoints()
    {
        if (PlayerPrefs.HasKey(userPts))
        {
            return PlayerPrefs.GetInt(userPts);
        }
        else
        {
            Debug.Log("The player does not have points...");
            return 0;
        }
    }

    /// <summary>
    /// Keeps the maximum: a value lower than or equal to the stored one leaves it unchanged, and a
    /// missing key accepts any value.
    /// </summary>
    public static void SetPointDefi(int numDefi, int nbrePoints)
    {
        if (PlayerPrefs.HasKey(ptsDefi + numDefi))
        {
            if (PlayerPrefs.GetInt(ptsDefi + numDefi) < nbrePoints)
            {
                PlayerPrefs.SetInt(ptsDefi + numDefi, nbrePoints);
            }
        }
        else
        {
            PlayerPrefs.SetInt(ptsDefi + numDefi, nbrePoints);
        }
    }

    /// <summary>
    /// Returns 0 for a challenge never scored, which is the baseline EndOfChallenge compares
    /// against.
    /// </summary>
    public static int GetPointsDefi(int numDefi)
    {
        if (PlayerPrefs.HasKey(ptsDefi + numDefi))
        {
            return PlayerPrefs.GetInt(ptsDefi + numDefi);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// The key is the prefix, the challenge, an underscore and the level, so challenge 2 level 7
    /// gives "tPL2_7". The underscore keeps 2_17 and 21_7 apart. An existing time is overwritten
    /// without comparison.
    /// </summary>
    public static void SetTimeForLevel(int numDefi, int numLvl, float time)
    {
        PlayerPrefs.SetFloat(prefixTimePerLevels + numDefi + "_" + numLvl, time);
    }

    /// <summary>
    /// NaN marks a level with no recorded time. Test it with float.IsNaN, since NaN never equals
    /// itself.
    /// </summary>
    public static float GetTimeForLevel(int numDefi, int numLvl)
    {
        if (PlayerPrefs.HasKey(prefixTimePerLevels + numDefi + "_" + numLvl))
        {
            return PlayerPrefs.GetFloat(prefixTimePerLevels + numDefi + "_" + numLvl);
        } else
            return float.NaN;
    }

    /// <summary>
    /// On stock le challenge qui est entrain d'être éxécuté.
    /// </summary>
    /// <param name="numChallenge"></param>
    public static void SetChallengeRunning(int numChallenge)
    {
        PlayerPrefs.SetInt("RunningCha", numChallenge);
    }

    /// <summary>
    /// Returns -1 when no challenge has been recorded.
    /// </summary>
    public static int GetChallengeRunning()
    {
        if (PlayerPrefs.HasKey("RunningCha"))
        {
            return PlayerPrefs.GetInt("RunningCha");
        }
        return -1;
    }

    /// <summary>
    /// On stock le numero du level dans lequel va se passer la sauvegarde.
    /// </summary>
    /// <param name="numLvl"></param>
    public static void SetLevelRunning(int numLvl)
    {
        PlayerPrefs.SetInt("LevelRunningCha", numLvl);
    }

    /// <summary>
    /// Returns 0 when no level is stored, while GetLevelBonusRunning returns -1 in that case.
    /// </summary>
    public static int GetLevelRunning()
    {
        if (PlayerPrefs.HasKey("LevelRunningCha"))
        {
            return PlayerPrefs.GetInt("LevelRunningCha");
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// On stock le temps actuel du challenge
    /// </summary>
    /// <param name="time"></param>
    public static void SetTimeChallengeRunning(float time)
    {
        PlayerPrefs.SetFloat("TimeRunningCha", time);
    }

    /// <summary>
    /// Returns NaN when no time is stored.
    /// </summary>
    public static float GetTimeChallengeRunning()
    {
        if (PlayerPrefs.HasKey("TimeRunningCha"))
        {
            return PlayerPrefs.GetFloat("TimeRunningCha");
        }
        else
        {
            return float.NaN;
        }
    }

    /// <summary>
    /// Writes index i under the prefix plus i, for i from 0 to Length-1. Keys at higher indices are
    /// left as they are; ClearRunningCha removes the series.
    /// </summary>
    public static void SetTimeEachLvl(float[] timeEachLvl)
    {
        for (int i = 0; i < timeEachLvl.Length; i++)
        {
            PlayerPrefs.SetFloat(prefixTimeEachLevel + i, timeEachLvl[i]);
        }
    }

    /// <summary>
    /// Works in two passes. The first counts consecutive keys from index 0 up to the first gap, and
    /// the second reads them into an array of that size. For example, keys 0, 1 and 2 present with
    /// 3 missing gives length 3. A gap hides every later entry, and no keys at all gives an empty
    /// array.
    /// </summary>
    public static float[] GetTimeEachLvl()
    {
        int i = 0;
        bool end = false;
        while (!end)
        {
            if (PlayerPrefs.HasKey(prefixTimeEachLevel + i))
            {
                i++;
            }
            else
            {
                end = true;
            }
        }

        float[] allTimes = new float[i];

        i = 0;
        end = false;
        // The array is written only when the key exists, and this pass stops at the same gap the
        // count found.
        while (!end)
        {
            if (PlayerPrefs.HasKey(prefixTimeEachLevel + i))
            {
                allTimes[i] = PlayerPrefs.GetFloat(prefixTimeEachLevel + i);
            }
            else
            {
                end = true;
            }
            i++;
        }
        return allTimes;
    }

    /// <summary>
    /// Deletes the level, time and split keys of a regular run, walking split indices from 0 to the
    /// first missing one. "RunningCha" is not deleted, so GetChallengeRunning still returns the
    /// last challenge afterwards.
    /// </summary>
    public static void ClearRunningCha()
    {
        PlayerPrefs.DeleteKey("LevelRunningCha");
        PlayerPrefs.DeleteKey("TimeRunningCha");

        bool end = false;
        int i = 0;
        while (!end)
        {
            if (PlayerPrefs.HasKey(prefixTimeEachLevel + i))
            {
                PlayerPrefs.DeleteKey(prefixTimeEachLevel + i);
            }
            else
            {
                end = true;
            }
            i++;
        }
    }

    /// <summary>
    /// A regular run counts as in progress when both the level and time keys exist. Unlike
    /// IsRunningChaBonus, this does not check the challenge key.
    /// </summary>
    public static bool IsRunningCha()
    {
        if (PlayerPrefs.HasKey("LevelRunningCha") &&
            PlayerPrefs.HasKey("TimeRunningCha"))
            return true;
        return false;
    }

    /// <summary>
    /// Starts from nbre itself when no balance exists. After adding, the total is capped, so 99990
    /// plus 20 is stored as 99999.
    /// </summary>
    public static void AddCoins(int nbre)
    {
        if (PlayerPrefs.HasKey(coin))
        {
            PlayerPrefs.SetInt(coin, PlayerPrefs.GetInt(coin) + nbre);
        }
        else
        {
            PlayerPrefs.SetInt(coin, nbre);
        }

        // Totals above 99999 are set to 99999.
        if (GetCoins() > 99999)
            PlayerPrefs.SetInt(coin, 99999);
    }

    /// <summary>
    /// Subtracts only when a balance exists, then floors the result at 0, so 30 minus 50 leaves 0.
    /// With no key, GetInt returns 0 and nothing is written.
    /// </summary>
    public static void RemoveCoins(int nbre)
    {
        if (PlayerPrefs.HasKey(coin))
        {
            PlayerPrefs.SetInt(coin, PlayerPrefs.GetInt(coin) - nbre);
        }
        if (PlayerPrefs.GetInt(coin) < 0)
            PlayerPrefs.SetInt(coin, 0);
    }

    public static int GetCoins()
    {
        if (PlayerPrefs.HasKey(coin))
        {
            return PlayerPrefs.GetInt(coin);
        }
        return 0;

    }

    /// <summary>
    /// Returns the ID of the current regular challenge, or 0 if none was set. EndOfChallenge uses
    /// it to index Defi.attributsDefi and the per-challenge keys.
    /// </summary>
    public static int GetIDDefi()
    {
        if (PlayerPrefs.HasKey(IDdefiStr))
        {
            return PlayerPrefs.GetInt(IDdefiStr);
        }
        return 0;
    }

    public static void SetIDDefi(int id)
    {
        PlayerPrefs.SetInt(IDdefiStr, id);
    }

    /// <summary>
    /// The bonus counterpart of GetIDDefi, used to index Defi.attributsDefiBonus. It also defaults
    /// to 0.
    /// </summary>
    public static int GetIDDefiBonus()
    {
        if (PlayerPrefs.HasKey(IDdefiBonusStr))
        {
            return PlayerPrefs.GetInt(IDdefiBonusStr);
        }
        return 0;
    }

    public static void SetIDDefiBonus(int id)
    {
        PlayerPrefs.SetInt(IDdefiBonusStr, id);
    }

    /// <summary>
    /// Returns 0 when no bonus highscore is stored.
    /// </summary>
    public static float GetHighscoreDefiBonus(int numDefi)
    {
        if (PlayerPrefs.HasKey(prefixDefiBonus + numDefi))
            return PlayerPrefs.GetFloat(prefixDefiBonus + numDefi);
        return 0;
    }

    public static void SetHighscoreDefiBonus(int numDefi, float highscore)
    {
        PlayerPrefs.SetFloat(prefixDefiBonus + numDefi, highscore);
    }
    

    /// <summary>
    /// Returns 0 for a bonus challenge never scored.
    /// </summary>
    public static int GetPointsDefiBonus(int numDefi)
    {
        if (PlayerPrefs.HasKey(ptsDefiBonus + numDefi))
        {
            return PlayerPrefs.GetInt(ptsDefiBonus + numDefi);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Keeps the maximum, with the same rule as SetPointDefi but under the bonus key.
    /// </summary>
    public static void SetPointDefiBonus(int numDefi, int nbrePoints)
    {
        if (PlayerPrefs.HasKey(ptsDefiBonus + numDefi))
        {
            if (PlayerPrefs.GetInt(ptsDefiBonus + numDefi) < nbrePoints)
            {
                PlayerPrefs.SetInt(ptsDefiBonus + numDefi, nbrePoints);
            }
        }
        else
        {
            PlayerPrefs.SetInt(ptsDefiBonus + numDefi, nbrePoints);
        }
    }

    /// <summary>
    /// Only a stored value of 1 counts as unlocked, as in IsDefiUnlock.
    /// </summary>
    public static bool IsDefiBonusUnlock(int numDefi)
    {
        if (PlayerPrefs.HasKey(prefixUnlockBonus + numDefi))
        {
            if (PlayerPrefs.GetInt(prefixUnlockBonus + numDefi) == 1)
                return true;
            else
                return false;
        }
        return false;
    }

    public static void UnlockDefiBonus(int numDefi)
    {
        PlayerPrefs.SetInt(prefixUnlockBonus + numDefi, 1);
    }

    /// <summary>
    /// On stock le challenge qui est entrain d'être éxécuté.
    /// </summary>
    /// <param name="numChallenge"></param>
    public static void SetChallengeBonusRunning(int numChallenge)
    {
        PlayerPrefs.SetInt("RunningChaBonus", numChallenge);
    }

    /// <summary>
    /// Returns -1 when no bonus challenge has been recorded.
    /// </summary>
    public static int GetChallengeBonusRunning()
    {
        if (PlayerPrefs.HasKey("RunningChaBonus"))
        {
            return PlayerPrefs.GetInt("RunningChaBonus");
        }
        return -1;
    }

    /// <summary>
    /// On stock le numero du level dans lequel va se passer la sauvegarde.
    /// </summary>
    /// <param name="numLvl"></param>
    public static void SetLevelBonusRunning(int numLvl)
    {
        PlayerPrefs.SetInt("LevelRunningChaBonus", numLvl);
    }

    /// <summary>
    /// Returns -1 when no level is stored.
    /// </summary>
    public static int GetLevelBonusRunning()
    {
        if (PlayerPrefs.HasKey("LevelRunningChaBonus"))
        {
            return PlayerPrefs.GetInt("LevelRunningChaBonus");
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// On stock le temps actuel du challenge
    /// </summary>
    /// <param name="time"></param>
    public static void SetTimeChallengeBonusRunning(float time)
    {
        PlayerPrefs.SetFloat("TimeRunningChaBonus", time);
    }

    /// <summary>
    /// Returns NaN when no time is stored.
    /// </summary>
    public static float GetTimeChallengeBonusRunning()
    {
        if (PlayerPrefs.HasKey("TimeRunningChaBonus"))
        {
            return PlayerPrefs.GetFloat("TimeRunningChaBonus");
        }
        else
        {
            return float.NaN;
        }
    }

    /// <summary>
    /// Split of a saved bonus run; the level saved with it tells how many were stored.
    /// </summary>
    public static void SetTimeEachLvlBonus(int numLvl, float time)
    {
        PlayerPrefs.SetFloat(prefixTimeEachLevelBonus + numLvl, time);
    }

    /// <summary>
    /// With no stored value, PlayerPrefs.GetFloat returns 0 here, not NaN as the other time getters
    /// do.
    /// </summary>
    public static float GetTimeEachLvlBonus(int numLvl)
    {
        return PlayerPrefs.GetFloat(prefixTimeEachLevelBonus + numLvl);
    }

    /// <summary>
    /// Deletes the challenge, level and time keys of a bonus run. The split keys written by
    /// SetTimeEachLvlBonus stay stored.
    /// </summary>
    public static void ClearRunningChaBonus()
    {
        PlayerPrefs.DeleteKey("RunningChaBonus");
        PlayerPrefs.DeleteKey("LevelRunningChaBonus");
        PlayerPrefs.DeleteKey("TimeRunningChaBonus");
    }

    /// <summary>
    /// All three bonus keys must exist for a bonus run to count as in progress.
    /// </summary>
    public static bool IsRunningChaBonus()
    {
        if (PlayerPrefs.HasKey("RunningChaBonus") &&
            PlayerPrefs.HasKey("LevelRunningChaBonus") &&
            PlayerPrefs.HasKey("TimeRunningChaBonus"))
            return true;
        return false;
    }

    /// <summary>
    /// Challenge 1 level 3 gives the key "tPLBonus_1_3". Existing values are overwritten.
    /// </summary>
    public static void SetTimeForLevelBonus(int numDefi, int numLvl, float time)
    {
        PlayerPrefs.SetFloat(prefixTimePerLevelsBonus + numDefi + "_" + numLvl, time);
    }

    public static float GetTimeForLevelBonus(int numDefi, int numLvl)
    {
        if (PlayerPrefs.HasKey(prefixTimePerLevelsBonus + numDefi + "_" + numLvl))
        {
            return PlayerPrefs.GetFloat(prefixTimePerLevelsBonus + numDefi + "_" + numLvl);
        }
        else
            return float.NaN;
    }

    /// <summary>
    /// Any stored value other than 0 turns ads off. A missing key is written as 0 and reported as
    /// having ads.
    /// </summary>
    public static bool HasAds()
    {
        if (PlayerPrefs.HasKey("Ads"))
        {
            if (PlayerPrefs.GetInt("Ads") == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        PlayerPrefs.SetInt("Ads", 0);
        return true;
    }

    public static void RemoveAds()
    {
        PlayerPrefs.SetInt("Ads", 1);
    }

    /// <summary>
    /// On first read, stores "en" and returns it.
    /// </summary>
    public static string GetLanguage()
    {
        if (!PlayerPrefs.HasKey("Language"))
        {
            PlayerPrefs.SetString("Language", "en");
        }
        return PlayerPrefs.GetString("Language");
    }

    public static void SetLanguage(string language)
    {
        PlayerPrefs.SetString("Language", language);
    }

    /// <summary>
    /// Any nonzero value counts as viewed. The first read writes 0 and returns false.
    /// </summary>
    public static bool hasViewHowTo()
    {
        if (PlayerPrefs.HasKey(prefixShowHowTo))
        {
            if (PlayerPrefs.GetInt(prefixShowHowTo) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        PlayerPrefs.SetInt(prefixShowHowTo, 0);
        return false;
    }

    public static void SetViewHowTo()
    {
        PlayerPrefs.SetInt(prefixShowHowTo, 1);
    }

    /// <summary>
    /// Any nonzero value means true. A missing key is written as 0 and read as false.
    /// </summary>
    public static bool DontWantToConnectToPlayGame()
    {
        if (PlayerPrefs.HasKey("DontWantToConnectToPlayGame"))
        {
            if (PlayerPrefs.GetInt("DontWantToConnectToPlayGame") == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        PlayerPrefs.SetInt("DontWantToConnectToPlayGame", 0);
        return false;
    }

    public static void SetDontWantToConnectToPlayGame(bool dontWant)
    {
        if (dontWant)
            PlayerPrefs.SetInt("DontWantToConnectToPlayGame", 1);
        else
            PlayerPrefs.SetInt("DontWantToConnectToPlayGame", 0);
    }

    /// <summary>
    /// Only a stored 1 counts as true. A missing key is written as 0.
    /// </summary>
    public static bool IsGauche()
    {
        if (PlayerPrefs.HasKey(prefixGauche))
        {
            if (PlayerPrefs.GetInt(prefixGauche) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        PlayerPrefs.SetInt(prefixGauche, 0);
        return false;
    }

    public static void SetGauche(bool gauche)
    {
        if (gauche)
            PlayerPrefs.SetInt(prefixGauche, 1);
        else
            PlayerPrefs.SetInt(prefixGauche, 0);
    }

    public static void SetViewPromoPanel()
    {
        PlayerPrefs.SetInt("PromoPanel", 1);
    }

    /// <summary>
    /// True once SetViewPromoPanel has run; it also removes the old keys listed here whenever it runs.
    /// </summary>
    public static bool HasViewPromoPanel()
    {
        // GetInt returns 0 for a missing key, so this reports false until the flag is set.
        if (PlayerPrefs.HasKey("AppGratisPanel"))
            PlayerPrefs.DeleteKey("AppGratisPanel");
        if (PlayerPrefs.HasKey("AppGratuitaPanel"))
            PlayerPrefs.DeleteKey("AppGratuitaPanel");
        if (PlayerPrefs.HasKey("MyAppFree"))
            PlayerPrefs.DeleteKey("MyAppFree");
        return PlayerPrefs.GetInt("PromoPanel") == 1;
    }

    public static void SetViewRateNoir()
    {
        PlayerPrefs.SetInt("RateNoir", 1);
    }

    /// <summary>
    /// Writes 0 whenever the flag is missing or not 1, so any value other than 1 is reset to 0 when
    /// read.
    /// </summary>
    public static bool HasViewRateNoirPanel()
    {
        if (PlayerPrefs.HasKey("RateNoir") && PlayerPrefs.GetInt("RateNoir") == 1)
        {
            return true;
        }

        PlayerPrefs.SetInt("RateNoir", 0);

        return false;
    }
}
