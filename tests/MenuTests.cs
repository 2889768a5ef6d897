/*
 * Drives the menu scenes through EngineTest's simulated engine: each test seeds save data through
 * Saves, opens the Menu scene at a chosen screen with OpenMenu, then calls panel methods directly
 * and checks texts, colours, active flags and the values saved back. OnMenu and BuildHowToPlay
 * hook SceneManager.sceneLoaded to add objects to a scene as it loads, so they must be subscribed
 * before the load they target. Several tests follow the flow into the Game or HowToPlay scene and
 * back to Menu, reading the shared state left in StaticsVariables and Saves on the way.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// The screen state is set before the load so MenuManager starts on it; the tests use 0 for the
	/// main menu, 2 for the challenge panel and 3 for the bonus panel. The single step lets the
	/// scene's start-up code run before the panel is read.
	/// </summary>
	static MenuManager OpenMenu(int screen)
	{
		StaticsVariables.menuCurrentScreenState = screen;
		SceneManager.LoadScene("Menu");
		Engine.Step();
		return Find<MenuManager>("MenuManager");
	}

	// Adds objects to each "Menu" scene built after EngineTest.BuildMenu.
	static void OnMenu(Action<Transform> build)
	{
		// The handler stays subscribed, so every later Menu load in the same test gets the objects
		// again; the second OpenMenu in the popup test depends on this.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Menu")
			{
				build(Find<MenuManager>("MenuManager").menuPanel.transform);
			}
		};
	}

	static T NewText<T>(string name, Transform parent, string en, string fr) where T : TextTrad
	{
		// The TextTrad subtype sits on the same object as a Text, which is where its translation
		// is written; only en and fr are set here, other languages are left to the caller.
		T trad = Scenes.NewUI<Text>(name, parent).gameObject.AddComponent<T>();
		trad.en = en;
		trad.fr = fr;
		return trad;
	}

	static string Label(ButtonMap slot)
	{
		return slot.transform.FindChild("Text").GetComponent<Text>().text;
	}

	/// <summary>
	/// The seeded points are expected to earn bronze and silver but leave gold at its base colour.
	/// </summary>
	static void AssertMedals(Image bronze, Image silver, Image gold)
	{
		Assert.Equal(StaticsVariables.bronzeCol, bronze.color);
		Assert.Equal(StaticsVariables.silverCol, silver.color);
		Assert.Equal(StaticsVariables.medalBaseCol, gold.color);
	}

	// The challenge browser.
	[Fact]
	public void ChallengeBrowserShowsChallengeUnlocksNextAndOpensGame()
	{
		// French, challenge 1 current with a best of 75.5 seconds and 16 points, and 100 coins.
		Saves.SetLanguage("fr");
		Saves.UnlockDefi(1);
		Saves.SetIDDefi(1);
		Saves.SetHighscoreDefi(1, 75.5f);
		Saves.SetPointDefi(1, 16);
		Saves.AddCoins(100);
		DefiPanel defi = OpenMenu(2).defiPanel.GetComponent<DefiPanel>();

		Assert.Equal("Ça va bouger", defi.txtDefi.text);
		// 75.5 seconds is shown as 0 hours, 1 minute, 15.5 seconds.
		Assert.Equal("00:01:15.5", defi.high.timeTxt.text);
		AssertMedals(defi.bronzeMedal, defi.silverMedal, defi.goldMedal);
		// Challenge 0 comes before, so the previous arrow works; challenge 2 is still locked, so
		// the next arrow is disabled.
		Assert.True(defi.previousArrow.GetComponent<Button>().interactable);
		Assert.False(defi.nextArrow.GetComponent<Button>().interactable);
		foreach (DefiImg preview in defi.imgGrp.GetComponentsInChildren<DefiImg>())
		{
			Assert.Equal("Shot_Level_0007", preview.GetComponent<Image>().sprite.name);
		}
		ButtonMap[] slots = defi.mapLine.GetComponentsInChildren<ButtonMap>();
		// Slot labels count from 1: the first slot is challenge 0 and the current challenge 1 is
		// the second slot.
		Assert.Equal("1", Label(slots[0]));
		Assert.Equal(defi.mapLine.colCurrent, slots[1].GetComponent<Image>().color);
		// The price is 100 for challenge 2 and 150 for challenge 3 in the next test, so each step
		// costs 50.
		Assert.Equal("Débloque pour 100", defi.unlockText.text);

		// The challenge just bought is the one marked running.
		defi.UnlockForCoins();
		Assert.Equal(0, Saves.GetCoins());
		Assert.True(Saves.IsDefiUnlock(2));
		Assert.Equal(2, Saves.GetIDDefi());
		Assert.Equal(2, Saves.GetChallengeRunning());
		Assert.Equal("Ne perd pas le nord", defi.txtDefi.text);

		// Any unlocked slot can be picked, even one before the running challenge.
		slots[0].OnClickButtonMap();
		Assert.Equal(0, Saves.GetIDDefi());
		Assert.Equal("3, 2, 1... GO!", defi.txtDefi.text);
		defi.GoToGame();
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
	}

	// DefiPanel's unlock price: nbreCoinsForUnlock times the next challenge's number, only when the
	// next one is locked and exists.
	[Fact]
	public void DefiPanelUnlockPriceGrowsWithChallengeAndNeedsEnoughCoins()
	{
		Saves.UnlockDefi(1);
		Saves.UnlockDefi(2);
		Saves.SetIDDefi(2);
		Saves.AddCoins(149);
		// 149 coins is one short of the 150 that challenge 3 costs.
		DefiPanel defi = OpenMenu(2).defiPanel.GetComponent<DefiPanel>();

		Assert.True(defi.unlockObj.activeSelf);
		Assert.False(defi.unlockText.gameObject.activeSelf);
		// With too few coins the buy button is hidden and the message gives the full price, not
		// the missing amount; no language was set, so it is English.
		Assert.Equal("150\nto go to the next challenge", defi.notEnoughCoinsText.text);
		// Buying without enough coins spends nothing and unlocks nothing.
		defi.UnlockForCoins();
		Assert.Equal(149, Saves.GetCoins());
		Assert.False(Saves.IsDefiUnlock(3));

		// Exactly the price is enough and leaves 0 coins.
		Saves.AddCoins(1);
		defi.UnlockForCoins();
		Assert.Equal(0, Saves.GetCoins());
		Assert.True(Saves.IsDefiUnlock(3));
		// Back on challenge 2, the next one is already unlocked, so no offer is shown and the next
		// arrow works.
		defi.PreviousDefi();
		Assert.Equal(2, Saves.GetIDDefi());
		Assert.False(defi.unlockObj.activeSelf);
		Assert.True(defi.nextArrow.GetComponent<Button>().interactable);

		// On the last challenge there is nothing to buy or move to.
		Saves.SetIDDefi(Defi.NbreDefi - 1);
		defi.RefreshUI();
		Assert.False(defi.unlockObj.activeSelf);
		Assert.False(defi.nextArrow.GetComponent<Button>().interactable);
	}

	// MapLine's page: seven challenges per page, the page of the current one; locked slots ignore clicks.
	[Fact]
	public void MapLineShowsThePageOfTheCurrentChallenge()
	{
		// Challenges 0 to 9 unlocked, 9 current: with seven a page, 9 sits on the second page, ids
		// 7 to 13, shown as 8 to 14.
		for (int i = 0; i <= 9; i++)
		{
			Saves.UnlockDefi(i);
		}
		Saves.SetIDDefi(9);
		DefiPanel defi = OpenMenu(2).defiPanel.GetComponent<DefiPanel>();
		Engine.Step();

		ButtonMap[] slots = defi.mapLine.GetComponentsInChildren<ButtonMap>();
		Assert.Equal("8", Label(slots[0]));
		Assert.Equal("14", Label(slots[6]));
		// Slot 1 is challenge 8 (unlocked), slot 2 is 9 (current), slot 3 is 10 (locked).
		Assert.Equal(defi.mapLine.colEnable, slots[1].GetComponent<Image>().color);
		Assert.Equal(defi.mapLine.colCurrent, slots[2].GetComponent<Image>().color);
		Assert.Equal(defi.mapLine.colDisable, slots[3].GetComponent<Image>().color);
		Assert.True(defi.mapLine.previousLineGO.GetComponent<LineRenderer>().enabled);

		// Clicking locked challenge 10 leaves 9 current; slot 0 selects 7.
		slots[3].OnClickButtonMap();
		Assert.Equal(9, Saves.GetIDDefi());
		slots[0].OnClickButtonMap();
		Assert.Equal(7, Saves.GetIDDefi());

		// The bonus map, two slots a page: once the walk has hidden it, the line to the next page
		// comes back when that page's first bonus challenge is unlocked.
		OnMenu(panel => Find<MenuManager>("MenuManager").bonusPanel.GetComponent<BonusPanel>().mapLine.nbreNiveauVisibles = 2);
		// With two bonus challenges a page, bonus 2 is the first of the second page.
		Saves.UnlockDefiBonus(2);
		MapLine bonusMap = OpenMenu(3).bonusPanel.GetComponent<BonusPanel>().mapLine;
		bonusMap.StartCoroutinePerso();
		Engine.Step(2);
		Assert.True(bonusMap.nextLineGO.activeSelf && bonusMap.nextLineGO.GetComponent<LineRenderer>().enabled);
	}

	// Bonus challenges; the best time shown is the bonus one's.
	[Fact]
	public void BonusChallengeShowsItsBestUnlocksForCoinsAndSavesItsOwnBest()
	{
		Saves.SetIDDefiBonus(1);
		Saves.SetHighscoreDefiBonus(1, 99f);
		Saves.SetPointDefiBonus(1, 90);
		Saves.AddCoins(25);
		// A saved bonus run in progress, so starting a new one asks first.
		Saves.SetChallengeBonusRunning(0);
		Saves.SetLevelBonusRunning(1);
		Saves.SetTimeChallengeBonusRunning(3f);
		BonusPanel bonus = OpenMenu(3).bonusPanel.GetComponent<BonusPanel>();

		Assert.Equal(Defi.NameBonus[1], bonus.txtDefi.text);
		// Bonus times use a seconds format, unlike the clock format of challenges.
		Assert.Equal("99sec", bonus.high.timeTxt.text);
		AssertMedals(bonus.bronzeMedal, bonus.silverMedal, bonus.goldMedal);
		Assert.False(bonus.playButton.activeSelf);
		// 25 coins less the price of 20 leaves 5.
		Assert.Equal("Unlock for 20", bonus.unlockText.text);
		bonus.UnlockForCoins();
		Assert.True(Saves.IsDefiBonusUnlock(1));
		Assert.Equal(5, Saves.GetCoins());
		Assert.True(bonus.playButton.activeSelf);

		// With a run in progress, GoToGame opens the save popup and stays on the menu;
		// PlayPopupSave drops that run and starts the new one.
		bonus.GoToGame();
		Assert.True(bonus.PopupSave.activeSelf);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		bonus.PlayPopupSave();
		Assert.False(Saves.IsRunningChaBonus());
		PlayToScores();
		// The new time, under 99, replaces the bonus best, while the ordinary challenge 0 gets no
		// best time.
		Assert.True(StaticsVariables.tempsLastRun < 99f);
		Assert.Equal(StaticsVariables.tempsLastRun, Saves.GetHighscoreDefiBonus(1));
		Assert.False(float.IsNaN(Saves.GetTimeForLevelBonus(1, 0)));
		Assert.False(Saves.HasHighscoreDefi(0));
	}

	// Menu navigation.
	[Fact]
	public void MenuNavigatesScreensGoesBackAndQuits()
	{
		MenuManager menu = OpenMenu(0);
		Assert.True(menu.menuPanel.activeSelf);
		// The main menu has nowhere to go back to.
		Assert.False(menu.retourButton.activeSelf);
		menu.PlayButton();
		Engine.Step();
		Assert.True(menu.modePanel.activeSelf);
		Assert.True(menu.retourButton.activeSelf);
		// The tutorial has not been seen yet, so the challenge button opens HowToPlay instead of
		// the challenge panel.
		menu.PressChallengeButton();
		Assert.Equal("HowToPlay", SceneManager.GetActiveScene().name);

		Saves.SetViewHowTo();
		menu = OpenMenu(1);
		menu.PressChallengeButton();
		Assert.True(menu.defiPanel.activeSelf);
		// Escape steps back one screen: challenge panel and bonus panel both return to the mode
		// panel, and on the main menu it quits.
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(menu.modePanel.activeSelf);
		menu.ScreenState = 3;
		Assert.True(menu.bonusPanel.activeSelf);
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(menu.modePanel.activeSelf);
		menu.PreviousScreenState();
		Assert.True(menu.menuPanel.activeSelf);
		Assert.False(Engine.HasQuit);
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(Engine.HasQuit);
	}

	// Free play of one level.
	[Fact]
	public void FreePlayOfSelectedLevelReturnsToChallengeScreen()
	{
		// A minimal ButtonLevel prefab, registered and also handed to ShowImg as the button to
		// build.
		GameObject prefab = Scenes.NewUI<Image>("ButtonLevel").gameObject;
		prefab.AddComponent<ButtonLevel>();
		Resources.Add("Prefabs/ButtonLevel", prefab);
		OnMenu(panel =>
		{
			ShowImg pages = Scenes.NewUI<ShowImg>("levels", panel);
			pages.pathFolder = "Shots/Shot_Level_";
			pages.buttonPrefab = prefab;
			Scenes.NewUI<Image>("current", panel).gameObject.AddComponent<ScreenCurrentLevelImg>();
		});
		MenuManager menu = OpenMenu(0);
		menu.SetMode(1);
		ShowImg levels = Find<ShowImg>("levels");
		// The second page starts at level 5, and each button's shot carries its own level number.
		levels.IncrementPage();
		ButtonLevel[] buttons = levels.GetComponentsInChildren<ButtonLevel>();
		Assert.Equal(5, buttons[0].IDLevel);
		Assert.Equal("Shot_Level_0006", buttons[1].GetComponent<Image>().sprite.name);

		// Calls the button's three handlers in this order, on the same button each time.
		Action<ButtonLevel> tap = button =>
		{
			button.PlayLevel();
			button.SetIDLevel();
			button.SetMenuCurrentLevel();
		};
		// The first tap only selects: the menu stays and the current-level image shows level 6.
		tap(buttons[1]);
		Engine.Step();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal("Shot_Level_0006", Find<Image>("current").sprite.name);
		// Tapping the selected level again opens it; free play hides the timer.
		tap(buttons[1]);
		Engine.Step();
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(6, StaticsVariables.IDLevel);
		Assert.False(Find<Text>("timer").enabled);

		// Finishing a free level returns to the challenge panel and records no challenge best
		// time.
		Assert.True(Scenes.PlayLevel());
		Engine.Step();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.True(Find<MenuManager>("MenuManager").defiPanel.activeSelf);
		Assert.False(Saves.HasHighscoreDefi(0));
	}

	static void BuildHowToPlay(Scene scene, LoadSceneMode mode)
	{
		// Builds the tutorial scene as it loads: a game flagged tuto and a player with three
		// panels and three extras.
		if (scene.name == "HowToPlay")
		{
			Scenes.BuildGame().tuto = true;
			GameObject player = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Player"));
			HowToPlayPlayer howTo = player.AddComponent<HowToPlayPlayer>();
			howTo.listPlanche = new GameObject[3];
			howTo.extras = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				howTo.listPlanche[i] = Scenes.New("planche" + i);
				howTo.extras[i] = Scenes.New("extra" + i);
			}
		}
	}

	// The tutorial.
	[Fact]
	public void TutorialPlaysLevelZeroWithPanelsAndIsMarkedSeen()
	{
		Scenes.RegisterLevel(0);
		SceneManager.sceneLoaded += BuildHowToPlay;
		// From the mode screen, with the tutorial unseen, the challenge button opens HowToPlay.
		OpenMenu(1).PressChallengeButton();
		Engine.Step();
		HowToPlayPlayer howTo = StaticsVariables.perso.GetComponent<HowToPlayPlayer>();
		// Entering the tutorial marks it seen, plays level 0 in mode 1 with the first panel shown
		// and jumping off.
		Assert.True(Saves.hasViewHowTo());
		Assert.Equal(0, StaticsVariables.IDLevel);
		Assert.Equal(1, StaticsVariables.mode);
		Assert.True(howTo.listPlanche[0].activeSelf);
		Assert.False(howTo.listPlanche[1].activeSelf);
		Assert.True(StaticsVariables.perso.GetComponent<Control_player>().dontJump);

		Scenes.TouchBothPads();
		// The left pad is dragged 100 right while the right one is held still, until the
		// collectable is picked up.
		Input.SetTouches(Scenes.Finger(0, Scenes.leftPadPoint + new Vector2(100f, 0f), TouchPhase.Moved), Scenes.Finger(1, Scenes.rightPadPoint, TouchPhase.Stationary));
		StepUntil(() => StaticsVariables.collectable > 0, 300);
		// Picked up in the air (global), so panel 1 gives way to panel 2 in the same frame.
		Assert.False(howTo.listPlanche[0].activeSelf);
		Assert.True(howTo.listPlanche[2].activeSelf);
		Assert.False(StaticsVariables.perso.GetComponent<Control_player>().dontJump);
		// When the tutorial ends the menu opens on the challenge panel.
		StepUntil(() => SceneManager.GetActiveScene().name == "Menu", 300);
		Engine.Step();
		Assert.True(Find<MenuManager>("MenuManager").defiPanel.activeSelf);
	}

	// Settings: the language change reaches the left-handed text, and the left-handed tap pad
	// takes half the width and the full height.
	[Fact]
	public void SettingsSwitchSoundLanguageAndLeftHandedLayout()
	{
		OnMenu(panel =>
		{
			HP hp = Scenes.NewUI<HP>("sound", panel);
			hp.hP = Scenes.New("on", hp.transform);
			hp.noHp = Scenes.New("off", hp.transform);
			Language lang = Scenes.NewUI<Language>("language", panel);
			Func<string, GameObject> flag = code => Scenes.New(code, lang.transform);
			lang.fr = flag("fr");
			lang.es = flag("es");
			lang.de = flag("de");
			lang.en = flag("en");
			lang.suede = flag("suede");
			lang.jp = flag("jp");
			lang.it = flag("it");
			lang.popupLanguage = flag("popup");
			NewText<TextTrad>("label", panel, "Hello", "Bonjour").de = "Hallo";
			TextTradGauche hand = NewText<TextTradGauche>("hand", panel, "Right", "Droite");
			hand.de = "Rechts";
			hand.frGauche = "Gauche";
			Scenes.NewUI<ChangeTransformIfGauche>("moved", panel).posGauche = new Vector2(-300f, 10f);
		});
		MenuManager menu = OpenMenu(0);
		HP sound = Find<HP>("sound");
		Assert.True(sound.hP.activeSelf);
		// Turning sound off pauses the AudioListener and swaps the on and off icons.
		sound.PauseAudio();
		Engine.Step();
		Assert.True(AudioListener.pause);
		Assert.True(sound.noHp.activeSelf);
		Assert.False(sound.hP.activeSelf);

		Language lang = Find<Language>("language");
		Assert.True(lang.en.activeSelf);
		Assert.False(lang.popupLanguage.activeSelf);
		// A language change updates the flags and every existing text straight away.
		lang.SetLanguage("de");
		Assert.True(lang.de.activeSelf);
		Assert.False(lang.en.activeSelf);
		Assert.Equal("Hallo", Find<Text>("label").text);
		Assert.Equal("Rechts", Find<Text>("hand").text);

		// In left-handed mode French uses frGauche instead of fr.
		menu.LeftHandedButton();
		Assert.True(Saves.IsGauche());
		Assert.True(menu.gaucheText.gameObject.activeSelf);
		Assert.False(menu.droiteText.gameObject.activeSelf);
		lang.SetLanguage("fr");
		Assert.Equal("Bonjour", Find<Text>("label").text);
		Assert.Equal("Gauche", Find<Text>("hand").text);

		// ChangeTransformIfGauche applies posGauche when the menu opens, so it is reopened.
		OpenMenu(0);
		Assert.Equal(new Vector2(-300f, 10f), Find<RectTransform>("moved").anchoredPosition);
		SceneManager.LoadScene("Game");
		RectTransform tap = Find<RectTransform>("padDroite");
		Assert.Equal(new Vector2(0f, 0f), tap.anchoredPosition);
		// In left-handed play the tap pad sits at the origin with width 960, half of 1920, and the
		// full height.
		Assert.Equal(new Vector2(960f, 1080f), tap.sizeDelta);
		Assert.Equal(1280f, Find<RectTransform>("padGauche").anchoredPosition.x);
	}

	// Popups and links; the promo panel shows on the first launch only.
	[Fact]
	public void PopupsShowOnceAndLinksOpen()
	{
		OnMenu(panel =>
		{
			Credits credits = Scenes.NewUI<Credits>("credits", panel);
			credits.popupCredits = Scenes.New("popupCredits", credits.transform);
			credits.popupCredits.SetActive(false);
			Scenes.NewUI<PromoPanel>("promo", panel);
			Scenes.NewUI<PopUpRate>("rate", panel);
			Scenes.NewUI<FBButton>("fb", panel);
			Scenes.NewUI<GoToSite>("site", panel);
		});
		// Challenge 1 is set current before the first menu open.
		Saves.SetIDDefi(1);
		Transform panel = OpenMenu(0).menuPanel.transform;
		Credits shown = Find<Credits>("credits");
		shown.ShowPopup(true);
		Assert.True(shown.popupCredits.activeSelf);
		shown.ShowPopup(false);
		Assert.False(shown.popupCredits.activeSelf);
		// On this first launch the promo and rate panels show.
		Assert.True(panel.FindChild("promo").gameObject.activeSelf);
		Assert.True(panel.FindChild("rate").gameObject.activeSelf);

		// Opened links go to the console, so it is captured here and restored in finally even if a
		// call throws.
		TextWriter console = Console.Out;
		StringWriter opened = new StringWriter();
		Console.SetOut(opened);
		try
		{
			Find<FBButton>("fb").PressButton();
			Find<GoToSite>("site").GoSite();
			Find<PopUpRate>("rate").Rate();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("https://www.facebook.com/example-game-page/", opened.ToString());
		Assert.Contains("http://www.studio.example", opened.ToString());
		Assert.Contains("market://details?id=", opened.ToString());

		// On the second open the promo and rate panels stay hidden.
		panel = OpenMenu(0).menuPanel.transform;
		Assert.False(panel.FindChild("promo").gameObject.activeSelf);
		Assert.False(panel.FindChild("rate").gameObject.activeSelf);
	}
}
