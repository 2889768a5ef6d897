/*
 * Gives every test a fresh start and the shared tools to drive scenes. The constructor resets the
 * engine, wipes PlayerPrefs and puts each StaticsVariables field back to its starting value,
 * registers assets, then subscribes the scene builders to sceneLoaded so each LoadScene fills the
 * new scene. Find, StepUntil and PlayToScores are how tests reach objects, wait on frames and
 * finish a chain of levels. BuildMenu puts together the Menu scene by hand: a camera, an
 * EventSystem, a canvas and MenuManager with its challenge and bonus panels, each field wired to a
 * new UI object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each test starts clean: a fresh engine, no saves and the game's statics set back. The scenes are
/// built by the example's builders, plus the menu below.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		// xUnit creates a new instance for each test, so this runs before every one and no test
		// sees another's saves or statics.
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		StaticsVariables.perso = null;
		StaticsVariables.mode = 0;
		StaticsVariables.bonus = false;
		StaticsVariables.grounded = false;
		StaticsVariables.canMove = true;
		StaticsVariables.invincible = false;
		StaticsVariables.canJump = true;
		StaticsVariables.isMoving = false;
		StaticsVariables.global = true;
		StaticsVariables.pauseItems = false;
		StaticsVariables.IDLevel = 1;
		StaticsVariables.collectable = 0;
		StaticsVariables.tempsLastRun = 0f;
		StaticsVariables.menuCurrentScreenState = 0;
		StaticsVariables.menuCurrentLevel = 1;
		StaticsVariables.nbreKO = 0;
		StaticsVariables.nbreLvlPasse = 0;
		StaticsVariables.hasNewHighscore = false;
		StaticsVariables.velNormalized = 0f;
		StaticsVariables.listeTrad.Clear();
		Scenes.RegisterAssets();
		// Subscription order sets call order: Scenes.Build runs first, then the menu builder, and
		// any handler a test adds later runs after both.
		SceneManager.sceneLoaded += Scenes.Build;
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Menu")
			{
				BuildMenu();
			}
		};
	}

	protected static T Find<T>(string name)
	{
		// The named object is expected to exist in the current scene.
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// done is checked before each frame, so nothing steps if it already holds; hitting maxFrames
	/// returns quietly, leaving the caller's next assertion to catch a timeout.
	/// </summary>
	protected static void StepUntil(System.Func<bool> done, int maxFrames = 2000)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
		{
			Engine.Step();
		}
	}

	/// <summary>
	/// Plays every level of the current chain from the Game scene until Scores is loaded.
	/// </summary>
	protected static void PlayToScores()
	{
		// Each level must report success; the loop ends once a level's completion makes another
		// scene active.
		while (SceneManager.GetActiveScene().name == "Game")
		{
			Xunit.Assert.True(Scenes.PlayLevel());
		}
	}

	static Image Arrow(string name, Transform parent)
	{
		Image arrow = Scenes.NewUI<Image>(name, parent);
		arrow.gameObject.AddComponent<Button>();
		return arrow;
	}

	static MapLine NewMapLine(Transform panel)
	{
		MapLine map = Scenes.NewUI<MapLine>("mapLine", panel);
		// Resources must already hold Prefabs/MapLevel, which BuildMenu adds before it calls this.
		map.prefabMapLevel = Resources.Load<GameObject>("Prefabs/MapLevel");
		map.perso = Scenes.New("persoMap", map.transform);
		map.nextLineGO = Scenes.New("nextLine", map.transform);
		map.nextLineGO.AddComponent<LineRenderer>();
		map.previousLineGO = Scenes.New("previousLine", map.transform);
		map.previousLineGO.AddComponent<LineRenderer>();
		map.sPImgBack = Scenes.NewUI<Image>("back", panel);
		map.listColors = new Color[] { Color.red, new Color(0f, 1f, 0f), new Color(0f, 0f, 1f) };
		return map;
	}

	/// <summary>
	/// The "Menu" scene: MenuManager with its main, mode, challenge and bonus panels.
	/// </summary>
	protected static MenuManager BuildMenu()
	{
		// Menu can load more than once in a test, as in PopupSavePlayStartsAfresh, so the MapLevel
		// prefab is made only when Resources lacks it.
		if (Resources.Load("Prefabs/MapLevel") == null)
		{
			GameObject mapLevel = Scenes.NewUI<Image>("MapLevel").gameObject;
			mapLevel.AddComponent<ButtonMap>();
			Scenes.NewUI<Text>("Text", mapLevel.transform);
			Resources.Add("Prefabs/MapLevel", mapLevel);
		}
		GameObject cam = Scenes.New("Main Camera");
		// Tagged MainCamera so it can be found as the main camera; the enabled EventSystem added
		// next is what EventSystem.current returns.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Scenes.New("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
		Transform canvas = Scenes.NewUI<RectTransform>("Canvas").transform;

		MenuManager menu = Scenes.New("MenuManager").AddComponent<MenuManager>();
		menu.sceneManager = Scenes.New("Scene_Manager").AddComponent<Scene_Manager>();
		menu.menuPanel = Scenes.NewUI<Image>("menuPanel", canvas).gameObject;
		menu.modePanel = Scenes.NewUI<Image>("modePanel", canvas).gameObject;
		menu.retourButton = Scenes.NewUI<Button>("retour", canvas).gameObject;
		menu.gaucheText = Scenes.NewUI<Text>("gaucheText", menu.menuPanel.transform);
		menu.droiteText = Scenes.NewUI<Text>("droiteText", menu.menuPanel.transform);

		DefiPanel defi = Scenes.NewUI<DefiPanel>("defiPanel", canvas);
		menu.defiPanel = defi.gameObject;
		defi.txtDefi = Scenes.NewUI<Text>("name", defi.transform);
		defi.high = Scenes.NewUI<HighScores>("best", defi.transform);
		defi.high.timeTxt = defi.high.gameObject.AddComponent<Text>();
		defi.bronzeMedal = Scenes.NewUI<Image>("bronze", defi.transform);
		defi.silverMedal = Scenes.NewUI<Image>("silver", defi.transform);
		defi.goldMedal = Scenes.NewUI<Image>("gold", defi.transform);
		defi.previousArrow = Arrow("previous", defi.transform);
		defi.nextArrow = Arrow("next", defi.transform);
		defi.imgGrp = Scenes.NewUI<DefiImgGroup>("previews", defi.transform);
		for (int i = 0; i < 3; i++)
		{
			Scenes.NewUI<Image>("preview" + i, defi.imgGrp.transform).gameObject.AddComponent<DefiImg>();
		}
		defi.mapLine = NewMapLine(defi.transform);
		// Each popup keeps its Text on its own object and starts inactive; ChallengeRunTests
		// expects GoToGame to activate it when a saved run exists.
		defi.PopupSave = Scenes.NewUI<PopupSave>("popupSave", defi.transform).gameObject;
		defi.PopupSave.GetComponent<PopupSave>().txt = defi.PopupSave.AddComponent<Text>();
		defi.PopupSave.SetActive(false);
		defi.textCoins = Scenes.NewUI<Text>("coins", defi.transform);
		defi.unlockObj = Scenes.NewUI<Button>("unlock", defi.transform).gameObject;
		defi.unlockText = Scenes.NewUI<Text>("unlockText", defi.unlockObj.transform);
		defi.notEnoughCoinsText = Scenes.NewUI<Text>("notEnough", defi.unlockObj.transform);
		defi.iconeCoins = Scenes.NewUI<Image>("iconeCoins", defi.unlockObj.transform).gameObject;

		BonusPanel bonus = Scenes.NewUI<BonusPanel>("bonusPanel", canvas);
		menu.bonusPanel = bonus.gameObject;
		bonus.txtDefi = Scenes.NewUI<Text>("name", bonus.transform);
		bonus.high = Scenes.NewUI<HighScores>("best", bonus.transform);
		bonus.high.timeTxt = bonus.high.gameObject.AddComponent<Text>();
		bonus.bronzeMedal = Scenes.NewUI<Image>("bronze", bonus.transform);
		bonus.silverMedal = Scenes.NewUI<Image>("silver", bonus.transform);
		bonus.goldMedal = Scenes.NewUI<Image>("gold", bonus.transform);
		bonus.previousArrow = Arrow("previous", bonus.transform);
		bonus.nextArrow = Arrow("next", bonus.transform);
		bonus.mapLine = NewMapLine(bonus.transform);
		bonus.PopupSave = Scenes.NewUI<PopupSave>("popupSave", bonus.transform).gameObject;
		bonus.PopupSave.GetComponent<PopupSave>().txt = bonus.PopupSave.AddComponent<Text>();
		bonus.PopupSave.SetActive(false);
		bonus.textCoins = Scenes.NewUI<Text>("coins", bonus.transform);
		bonus.unlockObj = Scenes.NewUI<Button>("unlock", bonus.transform).gameObject;
		bonus.unlockText = Scenes.NewUI<Text>("unlockText", bonus.unlockObj.transform);
		bonus.notEnoughCoinsText = Scenes.NewUI<Text>("notEnough", bonus.unlockObj.transform);
		bonus.iconeCoins = Scenes.NewUI<Image>("iconeCoins", bonus.unlockObj.transform).gameObject;
		// Only the bonus panel gets a play button, and only the challenge panel has the
		// three-image preview group.
		bonus.playButton = Scenes.NewUI<Button>("play", bonus.transform).gameObject;
		return menu;
	}
}
