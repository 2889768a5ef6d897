using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : EngineTest
{
	const string Board0 = "LEADERBOARD_ID_CHALLENGE_0";

	static IScore[] Scores(string board)
	{
		IScore[] found = null;
		PlayGamesPlatform.Instance.LoadScores(board, scores => found = scores);
		return found;
	}

	static MenuManager OpenMenu()
	{
		SceneManager.LoadScene("Menu");
		Engine.Step();
		return Find<MenuManager>("MenuManager");
	}

	static GameObject OpenChallenge(int challenge)
	{
		Saves.SetIDDefi(challenge);
		foreach (int id in Defi.Defis[challenge])
		{
			Scenes.RegisterLevel(id);
		}
		SceneManager.LoadScene("Game");
		Engine.Step();
		return Find<GameManager>("GameManager").GrpMarreDesPubs;
	}

	// Google Play Games (sign-in on Play, EchelleScore reports, FillLeaderboard rows, menu buttons).
	[Fact]
	public void PlaySignsInAndTheChallengeBestReachesTheBoardAndTheScoresRows()
	{
		MenuManager menu = OpenMenu();
		menu.PlayButton();
		Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
		Assert.False(Saves.DontWantToConnectToPlayGame());
		Assert.Equal(1, menu.ScreenState);

		SceneManager.LoadScene("Game");
		PlayToScores();
		long best = Helper.SecondsToMilliseconds(Saves.GetHighscoreDefi(0));
		IScore[] scores = Scores(Board0);
		Assert.Single(scores);
		Assert.Equal(best, scores[0].value);
		Transform rows = Find<EchelleScore>("EchelleScore").LB.container;
		Assert.Equal(1, rows.childCount);
		LBElement row = rows.GetChild(0).GetComponent<LBElement>();
		Assert.Equal("1.", row.rankText.text);
		Assert.Equal("Player", row.UserName);
		Assert.Equal(Helper.FormatSec(best / 1000.0), row.Score);

		menu = OpenMenu();
		TextWriter stdout = Console.Out;
		StringWriter shown = new StringWriter();
		Console.SetOut(shown);
		try
		{
			menu.ShowAchievements();
			menu.ShowLeaderboards();
		}
		finally
		{
			Console.SetOut(stdout);
		}
		Assert.Contains("ACHIEVEMENT_ID_CHALLENGE_0: 100%", shown.ToString());
		Assert.Contains(Board0 + ": local-player " + best, shown.ToString());
	}

	// A refused sign-in is kept and Play stops asking; the leaderboards button signs in
	// and the sync sends the better local best to the board EchelleScore uses, and a local best
	// that the board has no entry for.
	[Fact]
	public void DeclinedSignInIsKeptAndALaterSignInSyncsTheLocalBest()
	{
		// The board holds an older, slower time of this player; then the session ends.
		PlayGamesPlatform platform = PlayGamesPlatform.Instance;
		platform.Authenticate(ok => { });
		platform.ReportScore(60000, Board0, ok => { });
		PlayGamesPlatform.PlayerDeclinesSignIn = true;
		platform.Authenticate(ok => { });
		Saves.SetHighscoreDefi(0, 12.5f);
		Saves.UnlockDefi(1);
		Saves.SetHighscoreDefi(1, 20f);

		MenuManager menu = OpenMenu();
		menu.PlayButton();
		Assert.False(platform.authenticated);
		Assert.True(Saves.DontWantToConnectToPlayGame());
		Assert.Equal(1, menu.ScreenState);

		PlayGamesPlatform.PlayerDeclinesSignIn = false;
		menu.PlayButton();
		Assert.False(platform.authenticated);

		menu.ShowLeaderboards();
		Assert.True(platform.authenticated);
		Assert.False(Saves.DontWantToConnectToPlayGame());
		Assert.Equal(12500L, Scores(Board0)[0].value);
		Assert.Equal(20000L, Scores("LEADERBOARD_ID_CHALLENGE_1")[0].value);
	}

	// Ads between levels and the remove-ads panel.
	[Fact]
	public void EveryTenthLevelFromChallengeTwoShowsTheAdPanelAndPausesUntilCancel()
	{
		GameObject panel = OpenChallenge(2);
		int loads = 0;
		for (int i = 0; i < 20 && !panel.activeSelf; i++)
		{
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Scenes.PlayLevel());
			if (SceneManager.GetActiveScene().name == "Scores")
			{
				Find<Scene_Manager>("Scene_Manager").LoadScene("Game");
				Engine.Step();
				panel = Find<GameManager>("GameManager").GrpMarreDesPubs;
			}
			else
			{
				loads++;
			}
		}
		Assert.True(panel.activeSelf);
		Assert.Equal(StaticsVariables.nbreLevelBeforeAds, loads);

		// The player holds both pads: the game stays paused.
		GameManager gm = Find<GameManager>("GameManager");
		float time = gm.GetTime;
		Scenes.TouchBothPads();
		Engine.Step(100);
		Assert.True(panel.activeSelf);
		Assert.True(gm.IsPaused());
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(time, gm.GetTime);

		// Cancel, fingers lifted: the run goes on to the Scores screen.
		gm.CancelRemoveAds();
		Assert.False(panel.activeSelf);
		Assert.False(gm.IsPaused());
		Assert.Equal(1f, Time.timeScale);
		Input.SetTouches();
		Engine.Step();
		PlayToScores();
		Assert.Equal("Scores", SceneManager.GetActiveScene().name);

		// A failed ad opens the panel too, so the pause can be ended.
		OpenChallenge(2);
		gm = Find<GameManager>("GameManager");
		gm.ExtraPause = true;
		gm.Pause(true);
		typeof(GameManager).GetMethod("HandleShowResult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.Invoke(gm, new object[] { UnityEngine.Advertisements.ShowResult.Failed });
		Assert.True(gm.GrpMarreDesPubs.activeSelf);
	}

	// Challenges 0 and 1 never count levels toward an ad.
	[Fact]
	public void NoAdUpToChallengeOne()
	{
		StaticsVariables.nbreLvlPasse = StaticsVariables.nbreLevelBeforeAds - 1;
		GameObject panel = OpenChallenge(1);
		Assert.True(Scenes.PlayLevel());
		Assert.Equal(Defi.Defis[1][1], StaticsVariables.IDLevel);
		Assert.False(panel.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	// The remove-ads purchase (Purchaser, RemoveAdsButton, MenuManager.noAds); the only test
	// that lets the store complete a purchase, and the only one using Purchaser (its statics persist).
	[Fact]
	public void RemoveAdsIsBoughtOnlyWhenTheStorePaysThenButtonAndAdsAreGone()
	{
		bool noAds = false;
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Menu")
			{
				GameObject.Find("MenuManager").GetComponent<MenuManager>().noAds = noAds;
				GameObject removeAds = Scenes.NewUI<Button>("removeAds").gameObject;
				removeAds.AddComponent<RemoveAdsButton>();
				Scenes.New("Purchaser").AddComponent<Purchaser>().removeAdsButton = removeAds;
			}
		};
		OpenMenu();
		Purchaser purchaser = Find<Purchaser>("Purchaser");
		GameObject button = GameObject.Find("removeAds");
		Assert.Equal("0.99", Purchaser.GetRemoveAdsLocalPrice());
		purchaser.BuyRemoveAds();
		purchaser.RestorePurchases();
		Assert.True(Saves.HasAds());
		Assert.True(button.activeSelf);

		try
		{
			UnityPurchasing.PurchasesComplete = true;
			purchaser.BuyRemoveAds();
		}
		finally
		{
			UnityPurchasing.PurchasesComplete = false;
		}
		Assert.False(Saves.HasAds());
		Assert.False(button.activeSelf);
		OpenMenu();
		Assert.Null(GameObject.Find("removeAds"));

		StaticsVariables.nbreLvlPasse = StaticsVariables.nbreLevelBeforeAds - 1;
		GameObject panel = OpenChallenge(2);
		Assert.True(Scenes.PlayLevel());
		Assert.False(panel.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// A build with noAds set removes the ads of a fresh save.
		PlayerPrefs.DeleteAll();
		noAds = true;
		OpenMenu();
		Assert.False(Saves.HasAds());
		Assert.Null(GameObject.Find("removeAds"));
	}
}
