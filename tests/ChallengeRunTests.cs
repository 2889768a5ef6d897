using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ChallengeRunTests : EngineTest
{
	/// <summary>
	/// Plays the given number of levels of the loaded Game scene, runs the timer a few frames into
	/// the next one, then quits the application. Returns the splits and the time at quit.
	/// </summary>
	static float[] PlayThenQuit(int levels, out float time)
	{
		// The first frame runs before GameManager is looked up and any level is played; the resume
		// checks below also step once after loading Game before reading it.
		Engine.Step();
		GameManager gm = Find<GameManager>("GameManager");
		float[] splits = new float[levels];
		for (int i = 0; i < levels; i++)
		{
			Assert.True(Scenes.PlayLevel());
			// GetTime is read right after each level ends, so each split is the run's running time
			// at that finish.
			splits[i] = gm.GetTime;
		}
		// The three frames after the pad touch give a quit time inside the next level, which the
		// resume test later compares with that level's saved split.
		Scenes.TouchBothPads();
		Engine.Step(3);
		time = gm.GetTime;
		Application.Quit();
		return splits;
	}

	// A timed challenge run.
	[Fact]
	public void ChallengeRunSavesBestTimeAndSplitsThenOpensScores()
	{
		SceneManager.LoadScene("Game");
		Music music = Find<Music>("Music");
		// The loop ends when finishing the last level switches to Scores; each pass checks the
		// tempo of the level about to be played, e.g. index 2 expects 0.8 - 0.16 = 0.64, to four
		// decimals.
		while (SceneManager.GetActiveScene().name == "Game")
		{
			// The tempo goes from 0.8 at the first level to 0.4 at the last (Music.SetIndexLevel).
			int index = Array.IndexOf(Defi.Defis[0], StaticsVariables.IDLevel);
			Assert.Equal(0.8 - 0.08 * index, music.rythme, 4);
			Assert.True(Scenes.PlayLevel());
		}

		Assert.Equal("Scores", SceneManager.GetActiveScene().name);
		Assert.True(StaticsVariables.tempsLastRun > 0f);
		// The constructor's DeleteAll left no best, so this run's total must become challenge 0's
		// best time.
		Assert.Equal(StaticsVariables.tempsLastRun, Saves.GetHighscoreDefi(0));
		float last = 0f;
		// The last index is left out: the earlier splits must rise strictly, and the run's total
		// must exceed the last of them.
		for (int i = 0; i < Defi.Defis[0].Length - 1; i++)
		{
			Assert.True(Saves.GetTimeForLevel(0, i) > last);
			last = Saves.GetTimeForLevel(0, i);
		}
		Assert.True(StaticsVariables.tempsLastRun > last);
	}

	// A level finished slower than its saved split shows a positive difference.
	[Fact]
	public void SplitSlowerThanSavedShowsPlusFasterShowsMinus()
	{
		// The assertions expect level 0 to finish slower than its 0.01 s split and level 1 faster
		// than its 5 s split.
		Saves.SetTimeForLevel(0, 0, 0.01f);
		Saves.SetTimeForLevel(0, 1, 5f);
		SceneManager.LoadScene("Game");
		GameManager gm = Find<GameManager>("GameManager");

		Assert.True(Scenes.PlayLevel());
		// A slower split shows a leading plus and the difference to two decimals, e.g. 1.234 s
		// against 0.01 gives "+1.22".
		Assert.Equal("+" + Math.Round(gm.GetTime - 0.01, 2), ComparativeText(gm, 0));
		Assert.True(Scenes.PlayLevel());
		// A faster split gets no added sign; the minus comes from the negative number's ToString,
		// e.g. 2.5 - 5 gives "-2.5".
		Assert.Equal(Math.Round(gm.GetTime - 5.0, 2).ToString(), ComparativeText(gm, 1));
	}

	static string ComparativeText(GameManager gm, int child)
	{
		// Finished levels appear as children of the timer text in play order, and each difference
		// is read from the DestroyAfterSec on its ComparativeTime object.
		return gm.txt.transform.GetChild(child).GetComponent<ComparativeTime>().GetComponent<DestroyAfterSec>().text.text;
	}

	// Resume an interrupted run (regular, then bonus).
	[Fact]
	public void QuitRunResumesAtSavedLevelWithTimeAndSplits()
	{
		Saves.SetChallengeRunning(0);
		SceneManager.LoadScene("Game");
		float[] splits = PlayThenQuit(2, out float time);
		Assert.True(Engine.HasQuit);
		Assert.Equal(splits, Saves.GetTimeEachLvl());

		SceneManager.LoadScene("Game");
		Engine.Step();
		GameManager gm = Find<GameManager>("GameManager");
		// Two levels were played before quitting, so the run must resume at index 2 with the quit
		// time restored and shown rounded to two decimals.
		Assert.Equal(Defi.Defis[0][2], StaticsVariables.IDLevel);
		Assert.Equal(time, gm.GetTime);
		Assert.Equal(Math.Round((double)time, 2).ToString(), gm.txt.text);
		Assert.False(Saves.IsRunningCha());
		// Finishing the resumed run must store the pre-quit splits as level bests, and the third
		// split must come after the quit time.
		PlayToScores();
		Assert.Equal(splits[0], Saves.GetTimeForLevel(0, 0));
		Assert.Equal(splits[1], Saves.GetTimeForLevel(0, 1));
		Assert.True(Saves.GetTimeForLevel(0, 2) > time);

		// The bonus run keeps its splits too.
		StaticsVariables.bonus = true;
		Saves.SetIDDefiBonus(1);
		SceneManager.LoadScene("Game");
		splits = PlayThenQuit(1, out time);
		SceneManager.LoadScene("Game");
		Engine.Step();
		// One bonus level was played before quitting, so the resume must land on the second level
		// of bonus 1.
		Assert.Equal(Defi.DefiBonus[1][1], StaticsVariables.IDLevel);
		Assert.Equal(time, Find<GameManager>("GameManager").GetTime);
		Assert.False(Saves.IsRunningChaBonus());
		PlayToScores();
		Assert.Equal(splits[0], Saves.GetTimeForLevelBonus(1, 0));
		Assert.True(Saves.GetTimeForLevelBonus(1, 1) > time);
	}

	// The popup's play button starts afresh and drops the saved run, the bonus one too.
	[Fact]
	public void PopupSavePlayStartsAfresh()
	{
		// Bonus 2's levels are registered because the popup below starts bonus 2; the two quit
		// runs that follow give both panels a saved run to drop.
		foreach (int id in Defi.DefiBonus[2])
		{
			Scenes.RegisterLevel(id);
		}
		Saves.SetChallengeRunning(0);
		SceneManager.LoadScene("Game");
		PlayThenQuit(1, out _);
		StaticsVariables.bonus = true;
		Saves.SetIDDefiBonus(1);
		SceneManager.LoadScene("Game");
		PlayThenQuit(1, out _);

		SceneManager.LoadScene("Menu");
		Engine.Step();
		Find<MenuManager>("MenuManager").ScreenState = 3;
		BonusPanel bonus = Find<BonusPanel>("bonusPanel");
		// NextDefi moves the panel on to the bonus whose first level is asserted below, and
		// GoToGame must open the popup because a saved bonus run exists.
		bonus.NextDefi();
		bonus.GoToGame();
		Assert.True(bonus.PopupSave.activeSelf);
		bonus.PlayPopupSave();
		Engine.Step();
		Assert.Equal(Defi.DefiBonus[2][0], StaticsVariables.IDLevel);
		Assert.Equal(0f, Find<GameManager>("GameManager").GetTime);
		Assert.False(Saves.IsRunningChaBonus());

		SceneManager.LoadScene("Menu");
		Engine.Step();
		Find<MenuManager>("MenuManager").ScreenState = 2;
		// The challenge panel's popup is pressed directly, without GoToGame, and must likewise
		// drop the regular saved run.
		Find<DefiPanel>("defiPanel").PlayPopupSave();
		Engine.Step();
		Assert.Equal(Defi.Defis[0][0], StaticsVariables.IDLevel);
		Assert.Equal(0f, Find<GameManager>("GameManager").GetTime);
		Assert.False(Saves.IsRunningCha());
	}

	// The Scores screen.
	[Fact]
	public void ScoresCountsUpPaysAndUnlocksThenNextOrRetry()
	{
		foreach (int id in Defi.Defis[1])
		{
			Scenes.RegisterLevel(id);
		}
		Text points = null;
		PopupMedals medals = null;
		// Delegates fire in subscription order, so this runs after the constructor's handlers on
		// each Scores load and adds the points text and medal popup the test reads.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Scores")
			{
				points = Scenes.NewUI<Text>("points");
				points.gameObject.AddComponent<Points>();
				medals = Scenes.NewUI<PopupMedals>("popupMedals");
				medals.popup = Scenes.New("popup", medals.transform);
				medals.txtBronze = Scenes.NewUI<Text>("bronze", medals.popup.transform);
				medals.txtArgent = Scenes.NewUI<Text>("silver", medals.popup.transform);
				medals.txtOr = Scenes.NewUI<Text>("gold", medals.popup.transform);
			}
		};
		// A best of 6 points (bronze) on challenge 0, 100 coins; this run (under 12 s) earns 10.
		Saves.SetScore(6);
		Saves.SetPointDefi(0, 6);
		Saves.AddCoins(100);
		SceneManager.LoadScene("Game");
		// No frame is stepped on Scores before these checks, so they see the state set on arrival:
		// +10 still to count, total 100, only bronze lit, challenge 1 unlocked and coins already
		// 100 + 10 = 110.
		PlayToScores();

		EchelleScore score = Find<EchelleScore>("EchelleScore");
		Assert.Equal("+10", score.txtScoreToAdd.text);
		Assert.Equal("Total : 100", score.txtScore.text);
		Assert.Equal(StaticsVariables.bronzeCol, score.medailleB.GetComponent<Image>().color);
		Assert.Equal(StaticsVariables.medalBaseCol, score.medailleS.GetComponent<Image>().color);
		Assert.Equal("Next Challenge: " + Defi.Name[1][0], score.nextText.text);
		Assert.True(score.nextButton.activeSelf);
		Assert.True(Saves.IsDefiUnlock(1));
		Assert.Equal(110, Saves.GetCoins());
		Engine.Step();
		Assert.Equal("10pts", points.text);

		// The total counts up by one: at 101 the pending gain shows +9; when the new-best marker
		// appears the total is 110 and the pending gain is hidden.
		StepUntil(() => score.txtScore.text != "Total : 100", 100);
		Assert.Equal("Total : 101", score.txtScore.text);
		Assert.Equal("+9", score.txtScoreToAdd.text);
		StepUntil(() => score.newHighscore.activeSelf, 100);
		Assert.Equal("Total : 110", score.txtScore.text);
		Assert.False(score.txtScoreToAdd.gameObject.activeSelf);
		Assert.True(score.newHighscore.GetComponent<Animator>().GetBool("Go"));
		Assert.Equal(StaticsVariables.silverCol, score.medailleS.GetComponent<Image>().color);
		Assert.Equal(StaticsVariables.goldCol, score.medailleG.GetComponent<Image>().color);

		medals.SetPopupActive(true);
		// The bronze and gold times equal Helper.GetTempsWithPoints(10, 131, 12, p) for p = 5 and
		// p = 10, as asserted in HelperPointsTimesAndFormats.
		Assert.Equal("71 sec", medals.txtBronze.text);
		Assert.Equal("35.6 sec", medals.txtArgent.text);
		Assert.Equal("12 sec", medals.txtOr.text);

		// Going on must move the saved challenge to 1; after one level there, Retry must return to
		// its first level with the timer at zero.
		Find<Scene_Manager>("Scene_Manager").IncrementChallengeAndPlay();
		Engine.Step();
		Assert.Equal(1, Saves.GetIDDefi());
		Assert.Equal(Defi.Defis[1][0], StaticsVariables.IDLevel);
		Assert.True(Scenes.PlayLevel());
		Assert.Equal(Defi.Defis[1][1], StaticsVariables.IDLevel);
		Find<GameManager>("GameManager").Retry();
		Engine.Step();
		Assert.Equal(Defi.Defis[1][0], StaticsVariables.IDLevel);
		Assert.Equal(0f, Find<GameManager>("GameManager").GetTime);
	}

	// Each finished run sets the new-best flag from its own result, though the Scores
	// screen of the last new best was left before its count-up ended (bonus, then regular).
	[Fact]
	public void NewBestFlagFollowsEachRunAfterScoresLeftEarly()
	{
		// Each Scores screen is left by the next LoadScene with no frame stepped, so its count-up
		// never ends; the first run has no saved best and must count as a new best.
		SceneManager.LoadScene("Game");
		PlayToScores();
		Assert.True(StaticsVariables.hasNewHighscore);
		StaticsVariables.bonus = true;
		Saves.SetIDDefiBonus(1);
		// A 0.01 s best is expected to stay unbeaten and a 1000 s best to be beaten, which fixes
		// each expected flag.
		Saves.SetHighscoreDefiBonus(1, 0.01f);
		SceneManager.LoadScene("Game");
		PlayToScores();
		Assert.False(StaticsVariables.hasNewHighscore);

		Saves.SetHighscoreDefiBonus(1, 1000f);
		SceneManager.LoadScene("Game");
		PlayToScores();
		Assert.True(StaticsVariables.hasNewHighscore);
		StaticsVariables.bonus = false;
		Saves.SetHighscoreDefi(0, 0.01f);
		SceneManager.LoadScene("Game");
		PlayToScores();
		Assert.False(StaticsVariables.hasNewHighscore);
	}

	// Coroutiner runs a coroutine from plain code, across a scene load, then removes its host.
	[Fact]
	public void CoroutinerRunsRoutineWithoutMonoBehaviour()
	{
		// The routine sets stage 1 before its first yield, so StartCoroutine must run it that far
		// at once.
		int stage = 0;
		IEnumerator Routine()
		{
			stage = 1;
			yield return new WaitForSeconds(0.1f);
			stage = 2;
		}
		Coroutiner.StartCoroutine(Routine());
		Assert.Equal(1, stage);
		// The Coroutiner host must survive this load and finish the 0.1 s wait within 20 frames,
		// then be gone one frame after the routine ends.
		SceneManager.LoadScene("Empty");
		Assert.NotNull(GameObject.Find("Coroutiner"));
		StepUntil(() => stage == 2, 20);
		Assert.Equal(2, stage);
		Engine.Step();
		Assert.Null(GameObject.Find("Coroutiner"));
	}

	[Fact]
	public void HelperPointsTimesAndFormats()
	{
		// Challenge 0: 10 points at 12 s or less, none from 131 s.
		Assert.Equal(0, Helper.GetPointsDefi(10, 131, 12, 131f));
		Assert.Equal(10, Helper.GetPointsDefi(10, 131, 12, 12f));
		Assert.Equal(7, Helper.GetPointsDefi(10, 131, 12, 40f));
		Assert.Equal(0f, Helper.GetTempsWithPoints(10, 131, 12, 0));
		Assert.Equal(12f, Helper.GetTempsWithPoints(10, 131, 12, 10));
		Assert.Equal(71.0, Helper.GetTempsWithPoints(10, 131, 12, 5), 3);
		// 3725.5 s is 3600 + 120 + 5.5, so one hour, two minutes and 5.5 s; the fraction keeps
		// only the digits it has, as 9.25 shows.
		Assert.Equal("01:02:05.5", Helper.FormatSec(3725.5));
		Assert.Equal("00:00:09.25", Helper.FormatSec(9.25));
		// Padding adds leading zeros up to the width but never shortens a longer number.
		Assert.Equal("007", Helper.ConvertIntToString(7, 3));
		Assert.Equal("1234", Helper.ConvertIntToString(1234, 3));
	}

	[Fact]
	public void EndOfChallengeCountsGainPaysCoinsAndLastUnlocksNothing()
	{
		Saves.SetScore(6);
		Saves.SetPointDefi(0, 6);
		StaticsVariables.tempsLastRun = 0.5f;
		// Against a best of 6, a 0.5 s run earns the full 10, so the total rises by the gain 10 -
		// 6 to 10 and the coins by the 10 points earned.
		Saves.EndOfChallenge();
		Assert.Equal(10, Saves.GetPoints());
		Assert.Equal(10, Saves.GetPointsDefi(0));
		Assert.Equal(10, Saves.GetCoins());
		Assert.True(Saves.IsDefiUnlock(1));

		// A worse run (7 points) adds nothing to the total but still pays its coins.
		StaticsVariables.tempsLastRun = 40f;
		// Coins go 10 + 7 = 17, while the challenge best of 10 is unchanged.
		Saves.EndOfChallenge();
		Assert.Equal(10, Saves.GetPoints());
		Assert.Equal(17, Saves.GetCoins());

		// The last challenge has none after it to unlock.
		Saves.SetIDDefi(Defi.NbreDefi - 1);
		Saves.EndOfChallenge();
		// Index NbreDefi is one past the last challenge.
		Assert.False(Saves.IsDefiUnlock(Defi.NbreDefi));
	}

	[Fact]
	public void CoinsStayWithinBoundsAndRunningSplitsStopAtGap()
	{
		// Removing more coins than held stops at 0; adding past the cap (99990 + 10 = 100000)
		// stops at 99999.
		Saves.AddCoins(5);
		Saves.RemoveCoins(10);
		Assert.Equal(0, Saves.GetCoins());
		Saves.AddCoins(99990);
		Saves.AddCoins(10);
		Assert.Equal(99999, Saves.GetCoins());

		// Keys 0 and 2 are set but 1 is missing, so reading the running splits stops at the gap
		// and returns only the first.
		PlayerPrefs.SetFloat("TimeEachLevel_0", 1f);
		PlayerPrefs.SetFloat("TimeEachLevel_2", 3f);
		Assert.Equal(new float[] { 1f }, Saves.GetTimeEachLvl());
	}

	[Fact]
	public void TimerRunsOnlyWhilePlayingAndStopsAt9999()
	{
		// Without Play, Update leaves the value alone; after Play a single Update must end at
		// exactly 9999, not beyond it.
		Timer timer = new Timer();
		timer.SetValue(9998.99f);
		timer.Update();
		Assert.Equal(9998.99f, timer.Value);
		timer.Play();
		timer.Update();
		Assert.Equal(9999f, timer.Value);
	}
}
