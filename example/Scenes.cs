/*
 * Stands in for the scene files and the player's fingers. RegisterAssets builds each prefab and a
 * level for every ID of challenge 0 under the Resources paths that Build and the scripts load.
 * Build, hooked to SceneManager.sceneLoaded, then fills a freshly loaded "Game" or "Scores" scene
 * with objects whose fields point at those prefabs, so the assets must be registered before the
 * first load. PlayLevel drives one level through Input.SetTouches and Engine.Step, and uses
 * TouchBothPads to lift every finger and press both pads again at the start.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: registers the prefabs the scripts load, builds what the "Game" and
/// "Scores" scenes would hold, and touches the pads like a player. The tests build on these too.
/// </summary>
public static class Scenes
{
	// Centre of the left pad's zone and a point of the right one, on the default 1920 x 1080 screen.
	public static readonly Vector2 leftPadPoint = new Vector2(300f, 270f);
	public static readonly Vector2 rightPadPoint = new Vector2(1500f, 500f);

	/// <summary>
	/// With a parent the object is attached through SetParent; otherwise it stays at the root.
	/// </summary>
	public static GameObject New(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent);
		}
		return go;
	}

	/// <summary>
	/// A UI object: a RectTransform and the component asked for.
	/// </summary>
	public static T NewUI<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = New(name, parent);
		go.AddComponent<RectTransform>();
		return go.AddComponent<T>();
	}

	public static AudioClip Clip(string name)
	{
		// 4410 samples at 44100 Hz make a 0.1 s clip, because AudioClip.Create sets length to
		// samples divided by frequency. A source playing it without loop reports isPlaying for 0.1
		// s of game time.
		return AudioClip.Create(name, 4410, 1, 44100, false);
	}

	/// <summary>
	/// Registers the items, the prefabs the scenes' fields hold, and the levels of challenge 0.
	/// </summary>
	public static void RegisterAssets()
	{
		// On a fresh run, with no other layer name asked before, NameToLayer hands out 8 for
		// "ground" here and 9 for "Player" below.
		int ground = LayerMask.NameToLayer("ground");

		GameObject fixe = New("Fixe");
		fixe.tag = "ground";
		fixe.layer = ground;
		fixe.AddComponent<SpriteRenderer>();
		fixe.AddComponent<BoxCollider2D>().size = new Vector2(10f, 1f);
		Resources.Add("Items/Fixe", fixe);

		GameObject collectable = New("collectable");
		collectable.tag = "collectable";
		collectable.AddComponent<SpriteRenderer>();
		collectable.AddComponent<BoxCollider2D>().isTrigger = true;
		Resources.Add("Items/collectable", collectable);

		GameObject particles = New("Particules");
		particles.AddComponent<ParticleSystem>();
		Resources.Add("Prefabs/Particules", particles);

		GameObject soundPlayer = New("SoundPlayer");
		soundPlayer.AddComponent<AudioSource>();
		soundPlayer.AddComponent<SoundPlayer>();
		Resources.Add("Prefabs/SoundPlayer", soundPlayer);

		GameObject player = New("Player");
		player.tag = "Player";
		player.layer = LayerMask.NameToLayer("Player");
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Animator>();
		Control_player control = player.AddComponent<Control_player>();
		// A layer index becomes a one-bit mask, e.g. layer 8 gives 1 << 8 = 256.
		control.groundMask = 1 << ground;
		control.saut = new AudioClip[] { Clip("saut") };
		control.atteri = new AudioClip[] { Clip("atteri") };
		control.par = New("particules", player.transform).AddComponent<ParticleSystem>();
		ColWithCollectables pickUp = player.AddComponent<ColWithCollectables>();
		pickUp.sound = Clip("collectable");
		// The pickup effect points at the Particules object registered above.
		pickUp.parCollectable = particles;
		Resources.Add("Prefabs/Player", player);

		GameObject comparative = New("ComparativeTime");
		comparative.AddComponent<RectTransform>();
		DestroyAfterSec fade = comparative.AddComponent<DestroyAfterSec>();
		fade.img = comparative.AddComponent<Image>();
		// ComparativeTime.Run writes the difference into this Text through the DestroyAfterSec, so
		// it has to be set here.
		fade.text = NewUI<Text>("Text", comparative.transform);
		comparative.AddComponent<ComparativeTime>();
		Resources.Add("Prefabs/ComparativeTime", comparative);

		// FillLeaderboard instantiates this row and calls SetupElement on its LBElement, which
		// needs all four fields filled below.
		GameObject row = NewUI<LBElement>("LBElement").gameObject;
		LBElement element = row.GetComponent<LBElement>();
		element.rankText = NewUI<Text>("rank", row.transform);
		element.userName = NewUI<Text>("name", row.transform);
		element.score = NewUI<Text>("score", row.transform);
		element.img = NewUI<RawImage>("picture", row.transform);
		Resources.Add("Prefabs/LBElement", row);

		// One level is registered per ID listed for challenge 0.
		for (int i = 0; i < Defi.Defis[0].Length; i++)
		{
			RegisterLevel(Defi.Defis[0][i]);
		}
	}

	/// <summary>
	/// Levels/Level_NNN: a platform below the start, a collectable two units to the right and the
	/// finish portal two units further.
	/// </summary>
	public static GameObject RegisterLevel(int id)
	{
		// The object name and the Resources key at the end share this string.
		GameObject level = New("Level_" + Helper.ConvertIntToString(id, 3));
		level.tag = "level";
		ParametersLevel parameters = level.AddComponent<ParametersLevel>();
		parameters.listSons = new int[] { 0 };
		Transform items = New("items", level.transform).transform;

		IsItem platform = New("plateforme", items).AddComponent<IsItem>();
		platform.TypeObjectInt = 0;
		platform.transform.position = new Vector3(0f, -3f, 0f);

		IsItem collectable = New("bouleBlanche", items).AddComponent<IsItem>();
		collectable.TypeObjectInt = 2;
		collectable.transform.position = new Vector3(2f, 0f, 0f);

		GameObject fin = New("fin", level.transform);
		fin.transform.position = new Vector3(4f, 0f, 0f);
		fin.AddComponent<BoxCollider2D>().isTrigger = true;
		fin.AddComponent<ParticleSystem>();
		fin.AddComponent<finApparait>();
		// The finish carries a trigger collider and a ChargeNiveau whose fin flag is set.
		fin.AddComponent<ChargeNiveau>().fin = true;
		New("imgfin", fin.transform).AddComponent<SpriteRenderer>();

		Resources.Add("Levels/Level_" + Helper.ConvertIntToString(id, 3), level);
		return level;
	}

	/// <summary>
	/// Builds the scenes the scripts load; set as a SceneManager.sceneLoaded handler.
	/// </summary>
	public static void Build(Scene scene, LoadSceneMode mode)
	{
		// Any other scene name builds nothing.
		if (scene.name == "Game")
		{
			BuildGame();
		}
		else if (scene.name == "Scores")
		{
			BuildScores();
		}
	}

	static void BuildCamera()
	{
		GameObject cam = New("Main Camera");
		// The MainCamera tag is what lets Camera.main find this object in BuildGame.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		// Each scene gets its own EventSystem along with the camera.
		New("EventSystem").AddComponent<EventSystem>();
	}

	static VirtualGamepad NewPad(string name, Transform canvas, bool glisse)
	{
		GameObject go = New(name, canvas);
		go.AddComponent<RectTransform>();
		go.AddComponent<LineRenderer>();
		go.AddComponent<Pad>().glisse = glisse;
		VirtualGamepad pad = go.AddComponent<VirtualGamepad>();
		pad.imgOrigin = NewUI<Image>("origin", go.transform);
		return pad;
	}

	public static GameManager BuildGame()
	{
		BuildCamera();
		Camera.main.gameObject.AddComponent<Camera_follow>();

		GameObject canvas = New("CanvasPads");
		canvas.AddComponent<RectTransform>();
		// Both pads sit under CanvasPads; only the left one has glisse set.
		VirtualGamepad left = NewPad("padGauche", canvas.transform, true);
		VirtualGamepad right = NewPad("padDroite", canvas.transform, false);

		Music music = New("Music").AddComponent<Music>();
		music.prefabSoundPlayer = Resources.Load<GameObject>("Prefabs/SoundPlayer");
		// Six clips, named son0 to son5.
		music.listeSon = new AudioClip[6];
		for (int i = 0; i < music.listeSon.Length; i++)
		{
			music.listeSon[i] = Clip("son" + i);
		}
		music.master = new AudioMixerGroup();
		// Two mixer groups, each new and holding its own AudioMixer.
		music.mixers = new AudioMixerGroup[] { new AudioMixerGroup(), new AudioMixerGroup() };

		GameObject ui = New("CanvasUI");
		ui.AddComponent<RectTransform>();
		GameManager gm = New("GameManager").AddComponent<GameManager>();
		gm.playerPrefab = Resources.Load<GameObject>("Prefabs/Player");
		gm.leftPad = left;
		gm.rightPad = right;
		gm.canvasPad = canvas;
		gm.backTimer = NewUI<Image>("backTimer", ui.transform).gameObject;
		gm.txt = NewUI<Text>("timer", ui.transform);
		gm.txtPrefab = Resources.Load<GameObject>("Prefabs/ComparativeTime");
		gm.prefabParticulesDebutNiveau = Resources.Load<GameObject>("Prefabs/Particules");
		gm.music = music;
		gm.GrpMarreDesPubs = NewUI<Image>("GrpMarreDesPubs", ui.transform).gameObject;
		// GrpMarreDesPubs starts hidden.
		gm.GrpMarreDesPubs.SetActive(false);
		return gm;
	}

	static GameObject NewMedal(string name, Transform parent, float x)
	{
		Image medal = NewUI<Image>(name, parent);
		medal.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 0f);
		return medal.gameObject;
	}

	public static EchelleScore BuildScores()
	{
		BuildCamera();
		New("Scene_Manager").AddComponent<Scene_Manager>();

		GameObject panel = New("EchelleScore");
		panel.AddComponent<RectTransform>().sizeDelta = new Vector2(800f, 600f);
		panel.AddComponent<AudioSource>().clip = Clip("tick");
		EchelleScore score = panel.AddComponent<EchelleScore>();
		// The bronze, silver and gold medals sit at x = -200, 0 and 200 on the panel.
		score.medailleB = NewMedal("bronze", panel.transform, -200f);
		score.medailleS = NewMedal("silver", panel.transform, 0f);
		score.medailleG = NewMedal("gold", panel.transform, 200f);
		score.pSMedals = NewUI<ParticleSystem>("medalParticles", panel.transform);
		score.txtScoreToAdd = NewUI<Text>("scoreToAdd", panel.transform);
		score.txtScore = NewUI<Text>("score", panel.transform);
		score.newHighscore = New("newHighscore", panel.transform);
		score.newHighscore.AddComponent<Animator>();
		// newHighscore starts inactive.
		score.newHighscore.SetActive(false);
		score.soundPlayerPrefab = Resources.Load<GameObject>("Prefabs/SoundPlayer");
		score.sonMedal = Clip("medal");
		score.nextButton = NewUI<Button>("nextButton", panel.transform).gameObject;
		// The label is a child of the next button; Program.Main prints its text at the end.
		score.nextText = NewUI<Text>("nextText", score.nextButton.transform);

		FillLeaderboard board = NewUI<FillLeaderboard>("leaderboard", panel.transform);
		board.prefabElement = Resources.Load<GameObject>("Prefabs/LBElement");
		// Rows go under this child, and SetLeaderboard destroys its children before it adds new
		// ones.
		board.container = New("rows", board.transform).transform;
		score.LB = board;
		return score;
	}

	public static Touch Finger(int id, Vector2 position, TouchPhase phase)
	{
		// Only the finger id, position and phase are set; the other Touch fields keep their
		// defaults.
		return new Touch { fingerId = id, position = position, phase = phase };
	}

	/// <summary>
	/// Lifts every finger, then touches both pads again, as a new level asks.
	/// </summary>
	public static void TouchBothPads()
	{
		// One frame with no touches comes before the Began ones, so each level starts from lifted
		// fingers.
		Input.SetTouches();
		Engine.Step();
		Input.SetTouches(Finger(0, leftPadPoint, TouchPhase.Began), Finger(1, rightPadPoint, TouchPhase.Began));
		Engine.Step();
	}

	/// <summary>
	/// Plays the current level: touches both pads, then slides the left pad to the right until the
	/// level or the scene changes. Returns false if neither did within maxFrames.
	/// </summary>
	public static bool PlayLevel(int maxFrames = 300)
	{
		int level = StaticsVariables.IDLevel;
		TouchBothPads();
		// The left finger moves 100 px to the right, to (400, 270), while the right one stays.
		// These touches are set once, before the loop.
		Input.SetTouches(Finger(0, leftPadPoint + new Vector2(100f, 0f), TouchPhase.Moved), Finger(1, rightPadPoint, TouchPhase.Stationary));
		for (int i = 0; i < maxFrames; i++)
		{
			Engine.Step();
			// A new IDLevel means the level was finished. Leaving Game, as for Scores after the
			// last level, counts as finished too.
			if (StaticsVariables.IDLevel != level || SceneManager.GetActiveScene().name != "Game")
			{
				return true;
			}
		}
		// With the default, 300 frames pass without a change before giving up.
		return false;
	}
}
