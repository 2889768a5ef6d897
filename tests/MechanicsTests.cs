using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MechanicsTests : EngineTest
{
	static void Until(System.Func<bool> done, int maxFrames)
	{
		StepUntil(done, maxFrames);
		Assert.True(done());
	}

	static Touch PadFinger(int id, float dx, float dy, TouchPhase phase)
	{
		return Scenes.Finger(id, (id == 0 ? Scenes.leftPadPoint : Scenes.rightPadPoint) + new Vector2(dx, dy), phase);
	}

	// A platform: a ground box, a child trigger with CollisionsChild, the children the scripts look up.
	static T Platform<T>(string name, Vector3 pos) where T : Component
	{
		GameObject go = Scenes.New(name);
		go.tag = "ground";
		go.layer = LayerMask.NameToLayer("ground");
		go.AddComponent<BoxCollider2D>().size = new Vector2(3f, 1f);
		BoxCollider2D trigger = Scenes.New("col", go.transform).AddComponent<BoxCollider2D>();
		trigger.isTrigger = true;
		trigger.size = new Vector2(3f, 2f);
		trigger.gameObject.AddComponent<CollisionsChild>();
		Scenes.New("parMouv", go.transform).AddComponent<ParticleSystem>();
		Scenes.New("parDisp", go.transform).AddComponent<ParticleSystem>();
		Scenes.New("sound_disp", go.transform).AddComponent<AudioSource>();
		Scenes.New("sprite", go.transform).AddComponent<SpriteRenderer>();
		T t = go.AddComponent<T>();
		go.transform.position = pos;
		return t;
	}

	static GameObject Body(Vector3 pos)
	{
		GameObject body = Scenes.New("body");
		body.tag = "Player";
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<BoxCollider2D>();
		body.transform.position = pos;
		return body;
	}

	static IsItem AddItem(GameObject level, int type, Vector3 pos)
	{
		IsItem item = Scenes.New("item", level.transform.FindChild("items")).AddComponent<IsItem>();
		item.TypeObjectInt = type;
		item.transform.position = pos;
		return item;
	}

	// The stand-in has no collision response: a weightless player stays where it is put.
	static void Weightless()
	{
		Control_player control = Resources.Load<GameObject>("Prefabs/Player").GetComponent<Control_player>();
		control.gravityAmount = 0f;
		control.localGravityAmount = 0f;
	}

	// Player control with two touch pads.
	[Fact]
	public void PadsTurnJumpAndMoveThePlayerAndTheCameraFollows()
	{
		// Level 1's platform starts 0.6 right of the spawn: the player lands by its edge.
		GameObject level = Scenes.RegisterLevel(1);
		level.transform.FindChild("items").FindChild("plateforme").position = new Vector3(5.6f, -3f, 0f);
		Resources.Add("Levels/Level_001", level);
		SceneManager.LoadScene("Game");
		GameObject.Find("padGauche").AddComponent<PadSearchPlayer>();
		SizeByPartOfScreen zone = Scenes.NewUI<SizeByPartOfScreen>("zone", GameObject.Find("CanvasPads").transform);
		zone.posLeft = false;
		Scenes.TouchBothPads();
		GameObject p = StaticsVariables.perso;
		VirtualGamepad left = Find<VirtualGamepad>("padGauche");
		Assert.True(left.IsMoving() && Find<VirtualGamepad>("padDroite").IsMoving());
		Assert.Same(p.transform, left.CustomPosition);
		Assert.Equal(new Vector2(1280f, -540f), zone.GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal(new Vector2(640f, 540f), zone.GetComponent<RectTransform>().sizeDelta);

		// Near the edge the player turns to the ground's normal.
		Until(() => !StaticsVariables.global, 100);
		Vector2 normal = ((Vector2)p.transform.position - new Vector2(0.6f, -2.5f)).normalized;
		Assert.Equal(normal.x, p.transform.up.x, 3);
		Assert.Equal(normal.y, p.transform.up.y, 3);

		// A drag up on the right pad, released, jumps.
		Input.SetTouches(PadFinger(0, 0, 0, TouchPhase.Stationary), PadFinger(1, 0, 100, TouchPhase.Moved));
		Engine.Step();
		Input.SetTouches(PadFinger(0, 0, 0, TouchPhase.Stationary), PadFinger(1, 0, 100, TouchPhase.Ended));
		Engine.Step(2);
		Rigidbody2D body = p.GetComponent<Rigidbody2D>();
		Assert.Equal(new Vector2(0f, 15f), body.velocity);

		// The left pad dragged right moves the player right while gravity slows the rise.
		float x = p.transform.position.x;
		Input.SetTouches(PadFinger(0, 30, 0, TouchPhase.Moved));
		Engine.Step(10);
		Assert.Equal(6f, body.velocity.x, 3);
		Assert.Equal(15f - 0.2f * 11, body.velocity.y, 2);
		Assert.True(p.transform.position.x > x + 1f);
		Assert.False(p.GetComponent<SpriteRenderer>().flipX);
		Assert.Equal(p.transform.position + new Vector3(0f, 0.5f, -10f), Camera.main.transform.position);
	}

	// After SetActif(false) (each level start) a pad answers only once every finger was lifted
	// and a new touch began inside its zone; its drag is clamped to thresholdMoveVector.
	[Fact]
	public void PadWaitsForLiftAndNewTouchAfterSetActifFalse()
	{
		SceneManager.LoadScene("Game");
		VirtualGamepad left = Find<VirtualGamepad>("padGauche");
		Input.SetTouches(PadFinger(0, 0, 0, TouchPhase.Began));
		Engine.Step();
		Input.SetTouches(PadFinger(0, 250, 0, TouchPhase.Moved));
		Engine.Step();
		Assert.False(left.IsMoving() || left.HasThePlayerReTouch());

		Input.SetTouches();
		Engine.Step();
		Input.SetTouches(PadFinger(0, 0, 600, TouchPhase.Began));
		Engine.Step();
		Assert.True(left.HasThePlayerReTouch());
		Assert.False(left.IsMoving());
		Input.SetTouches(PadFinger(0, 0, 0, TouchPhase.Began));
		Engine.Step();
		Input.SetTouches(PadFinger(0, 250, 0, TouchPhase.Moved));
		Engine.Step();
		Assert.True(left.IsMoving());
		Assert.Equal(new Vector2(1f, 0f), left.GetVectorMoveNormalized());
	}

	// Level mechanics: a door teleports, the collectable opens the portal (a burst of nbrePar
	// particles), the portal ends the level with its sound.
	[Fact]
	public void LevelTeleportsCollectsOpensThePortalAndFinishes()
	{
		GameObject door = Scenes.New("Porte_dim");
		door.AddComponent<BoxCollider2D>().isTrigger = true;
		door.AddComponent<Col_PorteDimentionelle>();
		Resources.Add("Items/Porte_dim", door);
		GameObject level = Scenes.RegisterLevel(1);
		level.transform.FindChild("items").FindChild("bouleBlanche").position = new Vector3(22f, 0f, 0f);
		Transform fin = level.transform.FindChild("fin");
		fin.position = new Vector3(24f, 0f, 0f);
		fin.gameObject.AddComponent<SoundFin>().sounds = new AudioClip[] { Scenes.Clip("fin") };
		PortesDim portes = Scenes.New("portes", level.transform).AddComponent<PortesDim>();
		portes.porteDepart = Scenes.New("depart", portes.transform).transform;
		portes.porteDepart.position = new Vector3(2f, 0f, 0f);
		portes.porteArrivee = Scenes.New("arrivee", portes.transform).transform;
		portes.porteArrivee.position = new Vector3(20f, 0f, 0f);
		Resources.Add("Levels/Level_001", level);
		SceneManager.LoadScene("Game");

		Scenes.TouchBothPads();
		Input.SetTouches(PadFinger(0, 100, 0, TouchPhase.Moved), PadFinger(1, 0, 0, TouchPhase.Stationary));
		finApparait portal = GameObject.Find("fin").GetComponent<finApparait>();
		Until(() => StaticsVariables.perso.transform.position.x > 19f, 15);
		Assert.False(portal.IsApparu());
		Until(() => portal.IsApparu(), 20);
		Assert.Equal(1, StaticsVariables.collectable);
		Assert.Equal(portal.nbrePar, portal.GetComponent<ParticleSystem>().particleCount);
		Assert.Equal(1f, portal.transform.FindChild("imgfin").GetComponent<SpriteRenderer>().color.a);

		Until(() => StaticsVariables.IDLevel == 2, 20);
		AudioSource sound = GameObject.Find("Sound fin").GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		Assert.Equal(0.8f, sound.volume);
		Engine.Step(6);
		Assert.Null(GameObject.Find("Sound fin"));
	}

	// Entering the child trigger (CollisionsChild) of a moving platform makes it carry
	// the player; BloqueDeplacement on the same platform keeps the player from walking.
	[Fact]
	public void MovingPlatformCarriesThePlayerThroughItsChildTrigger()
	{
		MovingPlatform prefab = Platform<MovingPlatform>("pl_Mouvante_Bloquante", Vector3.zero);
		prefab.gameObject.AddComponent<BloqueDeplacement>();
		Resources.Add("Items/pl_Mouvante_Bloquante", prefab.gameObject);
		GameObject level = Scenes.RegisterLevel(1);
		IsItem item = AddItem(level, 0, Vector3.zero);
		item.IsMouvante = true;
		item.IsBloquante = true;
		item.ParametresMouvante = new IsItem.Mouvante(new Vector2[] { new Vector2(0f, -1f), new Vector2(10f, -1f) }, 2f);
		Resources.Add("Levels/Level_001", level);
		Weightless();
		SceneManager.LoadScene("Game");

		Scenes.TouchBothPads();
		Input.SetTouches(PadFinger(0, 100, 0, TouchPhase.Moved), PadFinger(1, 0, 0, TouchPhase.Stationary));
		Engine.Step(50);
		MovingPlatform platform = Find<MovingPlatform>("pl_Mouvante_Bloquante(Clone)");
		Assert.True(platform.onContact);
		Assert.False(StaticsVariables.canMove);
		Assert.True(platform.transform.position.x > 1.5f);
		Assert.Equal(platform.transform.position.x, StaticsVariables.perso.transform.position.x, 2);
	}

	// MovingPlatform and FollowPath take their points in a loop, in inverse order (setting out toward
	// the last point), or ping-pong; under a parent away from the origin, the points are the
	// parent's local ones.
	[Fact]
	public void PathsTakeTheirPointsInLoopInverseAndPingPongOrder()
	{
		string[] expected = { "1201201", "2102102", "1210121", "1201201" };
		for (int k = 0; k < 4; k++)
		{
			Vector2 o = new Vector2(10f * (k % 3), 0f);
			Vector2[] points = { o, o + new Vector2(1f, 0f), o + new Vector2(1f, 1f) };
			MovingPlatform mp = Platform<MovingPlatform>("mp", Vector3.zero);
			FollowPath fp = Scenes.New("fp").AddComponent<FollowPath>();
			if (k == 3)
			{
				Transform parent = Scenes.New("parent").transform;
				parent.position = new Vector3(5f, 20f, 0f);
				mp.transform.SetParent(parent);
				fp.transform.SetParent(parent);
			}
			mp.points = fp.points = points;
			mp.speed = 10f;
			fp.speed = 0.2f;
			mp.inverse = fp.inverse = k == 1;
			mp.pingPong = fp.pingPong = k == 2;
			string[] order = { "", "" };
			for (int f = 0; f < 80; f++)
			{
				Engine.Step();
				for (int j = 0; j < 2; j++)
				{
					Vector2 at = (j == 0 ? mp.transform : fp.transform).localPosition;
					int i = System.Array.FindIndex(points, q => (q - at).magnitude < 1E-3f);
					if (i >= 0 && !order[j].EndsWith(i.ToString()))
					{
						order[j] += i;
					}
				}
			}
			Assert.StartsWith(expected[k], order[0]);
			Assert.StartsWith(expected[k], order[1]);
		}
	}

	// FastRotate ping-pong steps back past the end angle, so it rests at an end no
	// longer than at the middle; a colPlayer platform turns the player standing on it.
	[Fact]
	public void FastRotateTurnsPingPongWithoutRepeatingEndsAndCarriesThePlayer()
	{
		FastRotate ping = Platform<FastRotate>("ping", Vector3.zero);
		ping.angles = new float[] { 0f, 90f, 180f };
		ping.pingPong = true;
		ping.rythme = 0.1f;
		FastRotate carry = Platform<FastRotate>("carry", new Vector3(10f, 0f, 0f));
		carry.angles = new float[] { 0f, 90f };
		carry.colPlayer = true;
		GameObject body = Body(new Vector3(11f, 0.5f, 0f));

		// One character a frame: the resting angle / 90, or '-' while turning.
		string track = "";
		for (int f = 0; f < 200; f++)
		{
			Engine.Step();
			float z = System.MathF.Round(ping.transform.eulerAngles.z);
			track += z % 90f == 0f ? (z / 90f).ToString() : "-";
			if (f == 30)
			{
				Assert.Equal(90f, carry.transform.eulerAngles.z, 3);
				Assert.True((body.transform.position - new Vector3(9.5f, 1f, 0f)).magnitude < 1E-3f);
			}
		}
		string[] rests = track.Split('-', System.StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(new string[] { "11111111", "22222222", "11111111", "00000000", "11111111" }, rests[1..6]);

		// Items paused mid-turn: once unpaused, the platform turns again.
		StepUntil(() => System.MathF.Round(ping.transform.eulerAngles.z) % 90f != 0f, 20);
		StaticsVariables.pauseItems = true;
		Engine.Step(3);
		StaticsVariables.pauseItems = false;
		Until(() => System.MathF.Round(ping.transform.eulerAngles.z) % 90f == 0f, 40);
	}

	// A vanishing platform fades out and loses its colliders after timeDisparait, on a timer or
	// after that long of unbroken contact, and comes back timeApparait later.
	[Fact]
	public void VanishingPlatformGoesAndComesBack()
	{
		plateformDisparait timed = Platform<plateformDisparait>("timed", Vector3.zero);
		plateformDisparait touched = Platform<plateformDisparait>("touched", new Vector3(10f, 0f, 0f));
		foreach (plateformDisparait pd in new plateformDisparait[] { timed, touched })
		{
			pd.soundDisparait = new AudioClip[] { Scenes.Clip("disparait") };
			pd.timeDisparait = 0.5f;
			pd.timeApparait = 1f;
		}
		timed.whenPlayerCollide = false;
		GameObject body = Body(new Vector3(10f, 5f, 0f));
		BoxCollider2D child = timed.transform.FindChild("col").GetComponent<BoxCollider2D>();

		Until(() => !timed.IsVisible, 40);
		Assert.True(touched.IsVisible);
		Assert.False(timed.GetComponent<BoxCollider2D>().enabled || child.enabled);
		Assert.Equal(0f, timed.transform.FindChild("sprite").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(15, timed.transform.FindChild("parDisp").GetComponent<ParticleSystem>().particleCount);

		// Stepping off restarts the count.
		body.transform.position = new Vector3(10f, 0.5f, 0f);
		Engine.Step(15);
		body.transform.position = new Vector3(10f, 5f, 0f);
		Engine.Step();
		body.transform.position = new Vector3(10f, 0.5f, 0f);
		Engine.Step(20);
		Assert.True(touched.IsVisible);
		Until(() => !touched.IsVisible, 10);
		Assert.False(touched.GetComponent<BoxCollider2D>().enabled);
		Until(() => timed.IsVisible, 60);
		Assert.True(timed.GetComponent<BoxCollider2D>().enabled && child.enabled);
	}

	// A black hole (here chasing the player, EnnemiFollowPlayer) kills on contact: the player
	// and the pads vanish; once its animation ends the level reloads with the player at the start.
	[Fact]
	public void BlackHoleKillsThePlayerAndTheLevelReloads()
	{
		GameObject hole = Scenes.New("trou_noir");
		hole.AddComponent<BoxCollider2D>().isTrigger = true;
		hole.AddComponent<AudioSource>();
		hole.AddComponent<Animator>();
		hole.AddComponent<SpriteRenderer>();
		hole.AddComponent<TrouNoir>().sound = Scenes.Clip("ko");
		Resources.Add("Items/trou_noir", hole);
		GameObject level = Scenes.RegisterLevel(1);
		IsItem item = AddItem(level, 1, new Vector3(2.5f, 0f, 0f));
		item.IsFollowPlayer = true;
		item.ParametresFollowPlayer = new IsItem.FollowThePlayer(0.1f, false, 10f);
		Resources.Add("Levels/Level_001", level);
		SceneManager.LoadScene("Game");
		Scenes.TouchBothPads();
		GameObject canvas = GameObject.Find("CanvasPads");
		TrouNoir trou = Find<TrouNoir>("trou_noir(Clone)");

		Until(() => StaticsVariables.nbreKO == 1, 40);
		Assert.False(StaticsVariables.perso.activeSelf || canvas.activeSelf);
		Assert.True(trou.GetComponent<Animator>().GetBool("disparait"));
		Engine.Step(30);
		Assert.True(trou != null && !StaticsVariables.perso.activeSelf);

		// The vanish animation's end event.
		trou.ChargeNiveau();
		Until(() => trou == null, 40);
		Engine.Step();
		Assert.Equal(1, StaticsVariables.IDLevel);
		Assert.True(StaticsVariables.perso.activeSelf && canvas.activeSelf);
		Assert.Equal(Vector3.zero, StaticsVariables.perso.transform.position);
		Assert.Equal(0f, Find<GameManager>("GameManager").GetTime);
		Assert.Equal(new Vector3(2.5f, 0f, 0f), GameObject.Find("trou_noir(Clone)").transform.position);

		// A black hole with no Animator has no vanish animation: the level reloads at once.
		Object.Destroy(hole.GetComponent<Animator>());
		Engine.Step();
		GlobalFunctions.EndOfGame();
		Scenes.TouchBothPads();
		trou = Find<TrouNoir>("trou_noir(Clone)");
		Until(() => StaticsVariables.nbreKO == 2, 40);
		Assert.False(StaticsVariables.perso.activeSelf || canvas.activeSelf);
		Until(() => trou == null, 40);
		Engine.Step();
		Assert.True(StaticsVariables.perso.activeSelf && canvas.activeSelf);
	}

	// Music and sounds. Level 2 has its platform under the spawn and asks for layer 1.
	[Fact]
	public void MusicStepsTempoLayersAndSoundsFollowThePlay()
	{
		Weightless();
		GameObject level = Scenes.RegisterLevel(2);
		level.GetComponent<ParametersLevel>().listSons = new int[] { 1 };
		level.transform.FindChild("items").FindChild("plateforme").position = new Vector3(0f, -1f, 0f);
		SceneManager.LoadScene("Game");
		Music music = Find<Music>("Music");
		Music_Manager layers = Scenes.New("Music_Manager").AddComponent<Music_Manager>();
		layers.sons = new AudioClip[] { Scenes.Clip("layer0"), Scenes.Clip("layer1") };
		layers.bpm = 120f;
		layers.numBeatsPerSegment = 2;
		AudioSource portal = Scenes.New("portail").AddComponent<AudioSource>();
		portal.transform.position = new Vector3(8f, 0f, 0f);
		portal.gameObject.AddComponent<VolumeDistance>();
		Engine.Step();
		Assert.Equal(1f - 0.99f * 7f / 14f, portal.volume, 4);

		// The first step of the generated music plays a chord on the second mixer.
		Until(() => music.sP[2].Mixer != null, 60);
		Assert.Same(music.mixers[1], music.sP[2].Mixer);
		Assert.Equal(0.1f, music.sP[2].Volume);
		AudioSource[] layer = layers.GetComponentsInChildren<AudioSource>();
		Until(() => layer[0].isPlaying, 30);
		Assert.False(layer[1].isPlaying);

		// Level 2 is faster and plays layer 1 from the next segment on.
		Assert.True(Scenes.PlayLevel());
		Assert.Equal(0.72f, music.rythme, 4);
		Until(() => !layer[0].isPlaying, 120);
		Assert.True(layer[1].isPlaying);

		// Walking on the ground plays the steps at the player's speed; standing still stops them.
		AudioSource steps = Scenes.New("pas", StaticsVariables.perso.transform).AddComponent<AudioSource>();
		steps.clip = Scenes.Clip("pas");
		steps.loop = true;
		steps.gameObject.AddComponent<SoundDeplacement>();
		Scenes.TouchBothPads();
		Input.SetTouches(PadFinger(0, 30, 0, TouchPhase.Moved), PadFinger(1, 0, 0, TouchPhase.Stationary));
		Engine.Step(3);
		Assert.True(steps.isPlaying);
		Assert.Equal(0.3f, steps.pitch, 4);
		Assert.Equal(0.3f, steps.volume, 4);
		Input.SetTouches();
		Engine.Step(2);
		Assert.False(steps.isPlaying);
	}

	// Screen effects, on the menu of a 4:3 screen.
	[Fact]
	public void ScreenEffectsComputeTheirValues()
	{
		Screen.SetResolution(1024, 768, true);
		Saves.SetViewHowTo();
		SceneManager.LoadScene("Menu");
		MenuManager menu = Find<MenuManager>("MenuManager");
		GameObject cam = GameObject.Find("Main Camera");
		cam.AddComponent<ResizeCamByRatio>();
		ColorsCam colors = cam.AddComponent<ColorsCam>();
		colors.colorsCam = new Color[] { Color.red, new Color(0f, 1f, 0f), new Color(0f, 0f, 1f) };
		colors.random = false;
		colors.timing = 0.1f;
		colors.colorMenu = new Color(0.5f, 0.5f, 0.5f);
		colors.mM = menu;
		colors.overlay = Scenes.New("overlay");
		ChangeSizeByResolution frame = Scenes.New("cadre").AddComponent<ChangeSizeByResolution>();
		frame.quatreTier = new Vector2(2f, 3f);
		SpriteRenderer man = Scenes.New("persoMenu").AddComponent<SpriteRenderer>();
		persoMenu walker = man.gameObject.AddComponent<persoMenu>();
		walker.container = Scenes.New("container").transform;
		walker.mM = menu;
		Image shot = Scenes.NewUI<Image>("shots");
		shot.gameObject.AddComponent<ImgLevels>();
		MeshRenderer plane = Scenes.New("bruit").AddComponent<MeshRenderer>();
		plane.gameObject.AddComponent<BruitCam>();
		LineRenderer line = Scenes.New("ligne").AddComponent<LineRenderer>();
		AnimateMaterialTexture anim = line.gameObject.AddComponent<AnimateMaterialTexture>();
		anim.textures = new Texture[] { Resources.Load<Texture2D>("Shots/Shot_Level_0001"), Resources.Load<Texture2D>("Shots/Shot_Level_0002") };
		anim.rythme = 0.1f;
		Transform spin = Scenes.New("rotate").AddComponent<Rotate>().transform;
		ChangeTransformOnEnable popup = Scenes.NewUI<ChangeTransformOnEnable>("popup");
		popup.transform.localPosition = Vector3.zero;
		popup.gameObject.SetActive(false);
		popup.gameObject.SetActive(true);
		Assert.Equal(new Vector3(0f, 1500f, 0f), popup.transform.localPosition);
		DestroyAfterSec fade = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/ComparativeTime"))).GetComponent<DestroyAfterSec>();
		fade.GetComponent<ComparativeTime>().SetAttributes(0.6f, 1f, 2);
		fade.GetComponent<ComparativeTime>().Run();

		Engine.Step();
		Assert.Equal(22f, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(2f, 3f, 0f), frame.transform.localScale);
		Assert.Equal(Color.red, Camera.main.backgroundColor);
		Assert.StartsWith("Shot_Level_00", shot.sprite.name);
		Engine.Step(6);
		Assert.Equal(colors.colorsCam[1], Camera.main.backgroundColor);
		Assert.Same(anim.textures[1], line.material.GetTexture("_MainTex"));
		Assert.Equal(21f, spin.eulerAngles.z, 3);
		Engine.Step(4);
		Vector2 offset = plane.material.GetTextureOffset("_MainTex");
		Assert.True(offset != Vector2.zero && offset.x * offset.x <= 0.04f && offset.y * offset.y <= 0.04f);
		Assert.Equal(0.88f, fade.text.color.a, 3);

		// The main menu hides the little man and cycles the colours under the overlay; the
		// challenge screen shows him on the menu colour, and the map walks him to the challenge.
		Assert.False(man.enabled);
		Assert.True(colors.overlay.activeSelf);
		MapLine map = menu.defiPanel.GetComponent<DefiPanel>().mapLine;
		map.perso.transform.position = new Vector3(-10f, 0f, 0f);
		menu.PressChallengeButton();
		Engine.Step(3);
		Assert.True(man.enabled);
		Assert.False(colors.overlay.activeSelf);
		Assert.Equal(colors.colorMenu, Camera.main.backgroundColor);
		Assert.InRange(map.perso.transform.position.x, -9.9f, -8f);
		Engine.Step(30);
		Assert.Equal((Vector2)map.transform.GetChild(3).position + new Vector2(0f, 1.5f), (Vector2)map.perso.transform.position);
		Until(() => fade == null, 200);

		// Outside the project folder, the level shots are loaded by level number.
		for (int i = 1; i <= StaticsVariables.nbreLevel; i++)
		{
			string path = "Shots/Shot_Level_" + Helper.ConvertIntToString(i, 4);
			Resources.Add(path, Resources.Load<Sprite>(path));
		}
		Image elsewhere = Scenes.NewUI<Image>("shotsElsewhere");
		elsewhere.gameObject.AddComponent<ImgLevels>();
		string folder = System.IO.Directory.GetCurrentDirectory();
		string empty = System.IO.Directory.CreateTempSubdirectory().FullName;
		System.IO.Directory.SetCurrentDirectory(empty);
		try
		{
			Engine.Step();
		}
		finally
		{
			System.IO.Directory.SetCurrentDirectory(folder);
			System.IO.Directory.Delete(empty);
		}
		Assert.StartsWith("Shot_Level_00", elsewhere.sprite.name);
	}
}
