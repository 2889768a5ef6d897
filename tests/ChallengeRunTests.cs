using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ChallengeRunTests : EngineTest
{
	// Job 1: timed challenge run.
	[Fact]
	public void ChallengeRunSavesBestTimeAndSplitsThenOpensScores()
	{
		SceneManager.LoadScene("Game");
		Music music = Find<Music>("Music");
		PlayToScores();

		Assert.Equal("Scores", SceneManager.GetActiveScene().name);
		Assert.True(StaticsVariables.tempsLastRun > 0f);
		Assert.Equal(StaticsVariables.tempsLastRun, Saves.GetHighscoreDefi(0));
		float last = 0f;
		for (int i = 0; i < Defi.Defis[0].Length - 1; i++)
		{
			Assert.True(Saves.GetTimeForLevel(0, i) > last);
			last = Saves.GetTimeForLevel(0, i);
		}
		Assert.True(StaticsVariables.tempsLastRun > last);
	}
}
