/*
 * Lazy singleton around the Play Games platform. The private constructor configures and activates
 * it, which routes Unity's Social calls to Play Games. Signing in stores the user's choice through
 * Saves, and a successful sign-in pushes each saved challenge best to its leaderboard. Each
 * leaderboard is handled by an asynchronous load-then-report exchange.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

public class MultiplayerController
{
    private static Action<bool> ko;
    private static Action<bool> kp;

    /// <summary>
    /// Runs once, on the first read of Instance. Social.LoadScores and ReportScore in this class go
    /// to Play Games only after Activate has run.
    /// </summary>
    private MultiplayerController()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }

    private static MultiplayerController _instance = null;
    /// <summary>
    /// Not thread-guarded; the first caller creates the instance and every later call returns that
    /// same object.
    /// </summary>
    public static MultiplayerController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MultiplayerController();
            }
            return _instance;
        }
    }

    // Signing in and starting the game:
    public void SignInAndStartMPGame()
    {
        // Authentication is asynchronous, and its result arrives in the callback. An already
        // signed-in user only gets the preference cleared; leaderboards are not filled on that
        // path.
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Saves.SetDontWantToConnectToPlayGame(false);

                    FillAllLeaderboards();
                }
                else
                {
                    // A failed or cancelled sign-in is saved as the user not wanting to connect.
                    Saves.SetDontWantToConnectToPlayGame(true);
                }
            });
        }
        else
        {
            Saves.SetDontWantToConnectToPlayGame(false);
        }
    }

    /// <summary>
    /// Public and static, so it can be called without Instance. It checks authentication again
    /// because it can run apart from the sign-in callback.
    /// </summary>
    public static void FillAllLeaderboards()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Only challenges that are unlocked and have a saved highscore are sent. Indices with
            // no matching case, such as 20 and above, are skipped silently.
            for (int i = 0; i < Defi.NbreDefi; i++)
            {
                if (Saves.IsDefiUnlock(i))
                {
                    // Every case differs only in the leaderboard ID string passed to FillLB.
                    switch (i)
                    {
                        case 0:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_0");
                            }
                            break;
                        case 1:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_1");
                            }
                            break;
                        case 2:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_2");
                            }
                            break;
                        case 3:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_3");
                            }
                            break;
                        case 4:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_4");
                            }
                            break;
                        case 5:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_5");
                            }
                            break;
                        case 6:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_6");
                            }
                            break;
                        case 7:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_7");
                            }
                            break;
                        case 8:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_8");
                            }
                            break;
                        case 9:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_9");
                            }
                            break;
                        case 10:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_10");
                            }
                            break;
                        case 11:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_11");
                            }
                            break;
                        case 12:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_12");
                            }
                            break;
                        case 13:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_13");
                            }
                            break;
                        case 14:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_14");
                            }
                            break;
                        case 15:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_15");
                            }
                            break;
                        case 16:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_16");
                            }
                            break;
                        case 17:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_17");
                            }
                            break;
                        case 18:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_18");
                            }
                            break;
                        case 19:
                            if (Saves.HasHighscoreDefi(i))
                            {
                                FillLB(i, "LEADERBOARD_ID_CHALLENGE_19");
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the board's scores, then decides in the callback whether to report. foundScore and
    /// scoreUser are captured by the lambda and set only inside it. The local best is stored in
    /// seconds and sent in milliseconds.
    /// </summary>
    private static void FillLB(int idDefi, string IDLB)
    {
        bool foundScore = false;
        float scoreUser = 0f;
        Social.LoadScores(IDLB, scores =>
        {
            if (scores.Length > 0)
            {
                // With several entries for the local user id, the last one wins. An empty result
                // leaves foundScore false.
                foreach (IScore score in scores)
                {
                    if(score.userID == PlayGamesPlatform.Instance.localUser.id)
                    {
                        scoreUser = score.value;
                        foundScore = true;
                    }
                }
            }

            // With no existing online entry for this user, the local best is reported as it is.
            if (!foundScore)
            {
                // The success callback is empty, so a failed report is not retried or logged.
                Social.ReportScore(Helper.SecondsToMilliseconds(Saves.GetHighscoreDefi(idDefi)), IDLB, success => {});
                return;
            }

            // The report is sent only when the online value, in milliseconds, exceeds the local
            // best converted to milliseconds.
            if (scoreUser > Helper.SecondsToMilliseconds(Saves.GetHighscoreDefi(idDefi)))
            {
                Social.ReportScore(Helper.SecondsToMilliseconds(Saves.GetHighscoreDefi(idDefi)), IDLB, success => {});
            }
        });
    }
}
