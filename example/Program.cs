/*
 * Runs challenge 0 without a player and prints the outcome to the console. It registers the
 * assets, hooks Scenes.Build to scene loads, loads "Game", and plays one level after another until
 * the scene changes. It then steps the Scores screen's count-up and prints the run time, points,
 * coins and unlock state. It returns 1 if a level stalls or the run does not end on Scores,
 * otherwise 0.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays challenge 0 from the Game scene to the end of the Scores screen's count-up.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Scenes.RegisterAssets();
		SceneManager.sceneLoaded += Scenes.Build;
		StaticsVariables.mode = 0;
		StaticsVariables.bonus = false;
		Saves.SetIDDefi(0);
		SceneManager.LoadScene("Game");
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();

		while (SceneManager.GetActiveScene().name == "Game")
		{
			int level = StaticsVariables.IDLevel;
			if (!Scenes.PlayLevel())
			{
				Console.WriteLine("Level " + level + " was not finished.");
				return 1;
			}
			// After the last level the scene is already Scores, so the time comes from
			// tempsLastRun instead of the GameManager.
			float timer = SceneManager.GetActiveScene().name == "Game" ? gm.GetTime : StaticsVariables.tempsLastRun;
			Console.WriteLine("Level " + level + " finished, timer " + Math.Round(timer, 2));
		}
		if (SceneManager.GetActiveScene().name != "Scores")
		{
			return 1;
		}

		// The count-up ends by hiding the "+N" text.
		EchelleScore score = GameObject.Find("EchelleScore").GetComponent<EchelleScore>();
		// At most 3000 frames are stepped.
		for (int i = 0; i < 3000 && score.txtScoreToAdd.gameObject.activeSelf; i++)
		{
			Engine.Step();
		}
		int[] attributs = Defi.attributsDefi[0];
		Console.WriteLine("Run time: " + Math.Round(StaticsVariables.tempsLastRun, 2) + " s");
		Console.WriteLine("Points: " + Helper.GetPointsDefi(attributs[1], attributs[0], attributs[2], StaticsVariables.tempsLastRun));
		Console.WriteLine("Coins: " + Saves.GetCoins() + " (" + score.txtScore.text + ")");
		Console.WriteLine(score.nextText.text + ", unlocked: " + Saves.IsDefiUnlock(1));
		return 0;
	}
}
