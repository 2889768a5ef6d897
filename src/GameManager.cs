/*
 * Runs the game scene: builds each level through a LevelManager, spawns and resets the player, and
 * in mode 0 times a challenge across its ordered levels, saving splits and highscores. Start picks
 * the first level (tutorial, custom, resumed or fresh challenge, or the training level). InitLvl
 * swaps in a level and Run restarts the clock, while LoadNext and Load are called by level objects
 * to move on. Update holds the player after each new level until both pads are touched again.
 * Pause and the ad flow share extraPause and Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;


public class GameManager : MonoBehaviour {
	public bool tuto;
	public GameObject playerPrefab;
	GameObject currentLvl;

	private bool extraCanvas=false;

	public VirtualGamepad leftPad;
	public VirtualGamepad rightPad;
	public GameObject canvasPad;

	public Text txt;
	public GameObject txtPrefab;

	public GameObject backTimer;
	Timer timer;
	public float GetTime{
		get{
			return timer.Value;
		}
	}
	/// <summary>
	/// Cumulative timer values at the end of each finished level, by position in the challenge;
	/// indexTime counts how many are filled.
	/// </summary>
	float[] timeEachLvl;
	int indexTime;

	public GameObject prefabParticulesDebutNiveau;

	LevelManager lvlManager;

	int indexDefiLevel; // Pour savoir où nous en sommes dans le level

	public bool ExtraCanvas{
		get{
			return extraCanvas;
		}
		set{ 
			extraCanvas = value;
		}
	}

	bool isPaused;
	bool setPositionToPlayerOnANewLevel;

	/// <summary>
	/// Set while an ad or its panel is up, so that Update and Run, which otherwise unpause on every
	/// call, leave the game paused.
	/// </summary>
	bool extraPause;
	public bool ExtraPause{
		get{
			return extraPause;
		}
		set{
			extraPause = value;
		}
	}
	public bool customLevel;
	public Music music;
	public GameObject GrpMarreDesPubs;
	// Use this for initialization
	void Start () {
		if(!tuto){
			if(!StaticsVariables.bonus){
				// Sized from the selected row so that each level of the run has one split slot.
				timeEachLvl = new float[Defi.Defis[Saves.GetIDDefi ()].Length];

			}else{
				timeEachLvl = new float[Defi.DefiBonus[Saves.GetIDDefiBonus()].Length];
			}
		}
		lvlManager = this.gameObject.AddComponent<LevelManager> ();
		FreezePlayerInputs (true);
		if (tuto) {
			// The tutorial and custom levels always run in mode 1, so no timer is created for
			// them.
			StaticsVariables.mode = 1;
			InitLvl (0);
		} else if (customLevel) {
			StaticsVariables.mode = 1;
			InitLvl (IDLevelToLoad);
		} else {
			if (StaticsVariables.mode == 0) {

				timer = new Timer ();


				txt.enabled = true;
				if (!StaticsVariables.bonus) {
					// A saved run resumes only when it belongs to the selected challenge and
					// IsRunningCha holds; otherwise the run starts at level 0.
					if (Saves.GetIDDefi () != Saves.GetChallengeRunning ()) {
						InitLvl (Defi.Defis [Saves.GetIDDefi ()] [0]);
					} else {
						if(Saves.IsRunningCha()){
							InitLvl (Defi.Defis [Saves.GetIDDefi ()] [Saves.GetLevelRunning ()]);
							indexDefiLevel = Saves.GetLevelRunning ();
							timer.SetValue(Saves.GetTimeChallengeRunning ());
							// Restores the splits of levels already finished, advancing indexTime
							// so the next split lands in the following slot; three saved splits
							// leave indexTime at 3.
							for(int i = 0; i < Saves.GetTimeEachLvl().Length;i++){
								timeEachLvl[i]= Saves.GetTimeEachLvl()[i];
								indexTime++;
							}
							txt.text= System.Math.Round(timer.Value, 2).ToString();
						}else{
							InitLvl (Defi.Defis [Saves.GetIDDefi ()] [0]);
						}
						Saves.ClearRunningCha ();
					}
				} else {
					if (!Saves.IsRunningChaBonus()) {
						InitLvl (Defi.DefiBonus [Saves.GetIDDefiBonus ()] [0]);
					} else {
						InitLvl (Defi.DefiBonus [Saves.GetIDDefiBonus ()] [Saves.GetLevelBonusRunning ()]);
						indexDefiLevel = Saves.GetLevelBonusRunning ();
						timer.SetValue(Saves.GetTimeChallengeBonusRunning ());
						// As for a regular run, the splits of the levels already finished are restored.
						for(int i = 0; i < indexDefiLevel; i++){
							timeEachLvl[i]= Saves.GetTimeEachLvlBonus(i);
							indexTime++;
						}
						txt.text= System.Math.Round(timer.Value, 2).ToString();
						Saves.ClearRunningChaBonus ();
					}
				}
			} else if (StaticsVariables.mode == 1) {
				txt.enabled = false;
				backTimer.SetActive (false);
				InitLvl (StaticsVariables.IDLevel);
			}
		}
		// Time.timeScale is global and survives scene loads, so this resets any scale left by an
		// earlier Pause(true).
		if(Time.timeScale!=1f){
			Time.timeScale=1f;
		}
	}
	public int IDLevelToLoad=1;
	/// <summary>
	/// True after each InitLvl: the player is held, and the timer is not updated, until both pads
	/// report a fresh touch.
	/// </summary>
	bool mustReTouch=true;
	// Update is called once per frame
	void Update () {
		// Runs first because the steps below use StaticsVariables.perso without a null test.
		if (StaticsVariables.perso == null) {
			InstantiatePlayer ();
		}
		if(isPaused){
			if(!extraCanvas && canvasPad.activeSelf){
				canvasPad.SetActive (false);
			}
		}else{
			if(!extraCanvas && !canvasPad.activeSelf){
				canvasPad.SetActive (true);
			}
		}
		// Unpauses every frame unless extraPause is set, so Pause(true) alone lasts only until the
		// next Update.
		if(!extraPause){
			Pause (false);
		}
		if (mustReTouch) {
			if(!setPositionToPlayerOnANewLevel){
				StaticsVariables.perso.transform.position= Vector3.zero;
				StaticsVariables.perso.transform.eulerAngles= Vector3.zero;
				setPositionToPlayerOnANewLevel=true;
			}
			StaticsVariables.pauseItems = true;
			if(!tuto){
				// Both pads must report a re-touch; until then the player ignores the pads and
				// items stay paused.
				if (!leftPad.HasThePlayerReTouch () || !rightPad.HasThePlayerReTouch ()) {
					if(StaticsVariables.perso!=null){
						StaticsVariables.perso.GetComponent<Control_player> ().DontSpeakWithPads ();
					}
				} else {
					if(StaticsVariables.perso!=null){
						StaticsVariables.perso.GetComponent<Control_player> ().SpeakWithPads ();
					}
					mustReTouch = false;
					StaticsVariables.pauseItems = false;
					setPositionToPlayerOnANewLevel=false;
				}
			}else{
				if(StaticsVariables.perso!=null){
					StaticsVariables.perso.GetComponent<Control_player> ().SpeakWithPads ();
				}
				mustReTouch = false;
				StaticsVariables.pauseItems = false;
				setPositionToPlayerOnANewLevel=false;
			}
		} else {
			// timer.Update is called only once the re-touch wait is over, so time spent waiting is
			// not counted.
			if(StaticsVariables.mode==0){
				timer.Update ();
				txt.text= System.Math.Round(timer.Value, 2).ToString();
			}
		}
		if(StaticsVariables.mode==0){
			UpdateDefi ();
		}
		if(StaticsVariables.mode==1){
			UpdateTraining ();
		}
	}
	void UpdateDefi(){
	}
	void UpdateTraining(){
		
	}
	/// <summary>
	/// Swaps the current level for indexLvl, in this order: freeze inputs and items, stop the
	/// clock, hide the player, destroy the old level, and build the new one. It then resets the
	/// player and starts the re-touch wait before Run.
	/// </summary>
	void InitLvl(int indexLvl){
		FreezePlayerInputs (true);
		StaticsVariables.pauseItems = true;
		if (StaticsVariables.mode == 0) {
			timer.Stop ();
		}
		if(StaticsVariables.perso!=null){
			StaticsVariables.perso.SetActive (false);
		}
		if (currentLvl != null) {
			Destroy (currentLvl);
		}
		currentLvl = lvlManager.Load (indexLvl);
		InstantiateParticules ();
		StaticsVariables.collectable = 0;
		Camera.main.backgroundColor= currentLvl.GetComponent<ParametersLevel> ().colorCamera;
		if(StaticsVariables.perso==null){
			InstantiatePlayer ();
		}

		StopPlayer ();
		mustReTouch = true;
		Run ();
	}
	void InstantiatePlayer(){
		if (StaticsVariables.perso == null) {
			if (GameObject.FindGameObjectWithTag ("Player") != null) {
				StaticsVariables.perso = GameObject.FindGameObjectWithTag ("Player");

			} else {
				StaticsVariables.perso = Instantiate (playerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			} 
		}
	}
	void InstantiateParticules(){
		GameObject lvlPart=Instantiate<GameObject>(prefabParticulesDebutNiveau);
		lvlPart.transform.parent = GameObject.Find ("Main Camera").transform;
		lvlPart.transform.localPosition = Vector3.zero;
		Destroy (lvlPart, 3f);
	}
	void FreezePlayerInputs(bool freeze){
		if (freeze) {
			leftPad.SetActif (false);
			rightPad.SetActif (false);
			if(StaticsVariables.perso!=null){
				StaticsVariables.perso.GetComponent<Control_player> ().DontSpeakWithPads ();
			}
		} else {
			leftPad.SetActif (true);
			rightPad.SetActif (true);
			if(StaticsVariables.perso!=null){
				StaticsVariables.perso.GetComponent<Control_player> ().SpeakWithPads ();
			}
		}
	}
	/// <summary>
	/// Called last in InitLvl; the timer is started here, but Update only calls timer.Update once
	/// the re-touch wait ends.
	/// </summary>
	void Run(){
		if (StaticsVariables.mode == 0) {
			timer.Play ();
		}

		// As in Update, an extra pause (the ad panel) is kept until CancelRemoveAds.
		if(!extraPause){
			Pause (false);
		}
		StaticsVariables.perso.GetComponent<Control_player> ().Init ();
		StaticsVariables.canMove = true;
		StaticsVariables.perso.SetActive (true);
	}

	/// <summary>
	/// In mode 0 either finishes the run, or records the split of the level just done, shows the
	/// difference to the best split and loads the next id. Outside mode 0 it loads the id after
	/// StaticsVariables.IDLevel.
	/// </summary>
	public void LoadNext(){
		if (StaticsVariables.mode == 0) {
			// on recupere le temps de la run actuelle et si c plus rapide + finie on enregistre
			if (!StaticsVariables.bonus) {
				StaticsVariables.nbreKO = 0;
				// True on the last level: indexDefiLevel counts from 0, so a three-level challenge
				// ends when LoadNext is called at index 2.
				if (indexDefiLevel + 1 >= Defi.Defis [Saves.GetIDDefi ()].Length) {
					StaticsVariables.tempsLastRun = timer.Value;
					StaticsVariables.hasNewHighscore = false;
					// The time becomes the highscore when none exists or it is strictly lower, and
					// only then are the splits saved, so they stay those of the best run.
					if (Saves.HasHighscoreDefi (Saves.GetIDDefi ())) {
						// on regarde si c plus rapide
						if (timer.Value < Saves.GetHighscoreDefi (Saves.GetIDDefi ())) {
							StaticsVariables.hasNewHighscore = true;
							Saves.SetHighscoreDefi (Saves.GetIDDefi (), timer.Value);
							// on enregistre le temps pour chaque lvl
							for (int i = 0; i < timeEachLvl.Length; i++) {
								Saves.SetTimeForLevel (Saves.GetIDDefi (), i, timeEachLvl [i]);
							}
						}
					} else {
						StaticsVariables.hasNewHighscore = true;
						Saves.SetHighscoreDefi (Saves.GetIDDefi (), timer.Value);
						// on enregistre le temps pour chaque lvl
						for (int i = 0; i < timeEachLvl.Length; i++) {
							Saves.SetTimeForLevel (Saves.GetIDDefi (), i, timeEachLvl [i]);
						}
					}
					if (Saves.GetIDDefi () == Saves.GetChallengeRunning()) {
						Saves.ClearRunningCha ();
					}
					SceneManager.LoadScene ("Scores");
					return;
				}
			}else{
				if (indexDefiLevel + 1 >= Defi.DefiBonus [Saves.GetIDDefiBonus ()].Length) {
					StaticsVariables.tempsLastRun = timer.Value;
					StaticsVariables.hasNewHighscore = false;
					// For bonus runs a saved highscore of 0 is treated as no highscore.
					if (Saves.GetHighscoreDefiBonus (Saves.GetIDDefiBonus ()) != 0f) {
						// on regarde si c plus rapide
						if (timer.Value < Saves.GetHighscoreDefiBonus (Saves.GetIDDefiBonus ())) {
							StaticsVariables.hasNewHighscore = true;
							Saves.SetHighscoreDefiBonus (Saves.GetIDDefiBonus (), timer.Value);
							// on enregistre le temps pour chaque lvl
							for (int i = 0; i < timeEachLvl.Length; i++) {
								Saves.SetTimeForLevelBonus (Saves.GetIDDefiBonus (), i, timeEachLvl [i]);
							}
						}
					} else {
						StaticsVariables.hasNewHighscore = true;
						Saves.SetHighscoreDefiBonus (Saves.GetIDDefiBonus (), timer.Value);
						// on enregistre le temps pour chaque lvl
						for (int i = 0; i < timeEachLvl.Length; i++) {
							Saves.SetTimeForLevelBonus (Saves.GetIDDefiBonus (), i, timeEachLvl [i]);
						}
					}
					Saves.ClearRunningChaBonus ();
					SceneManager.LoadScene ("Scores");
					return;
				}
			}
			if (!StaticsVariables.bonus) {
				// A NaN saved split means there is no earlier split for this level, and no
				// comparison is shown.
				if (!float.IsNaN (Saves.GetTimeForLevel (Saves.GetIDDefi (), indexTime))) {
					// Both values are cumulative, so diff compares the run so far with the best
					// run at the same point: 41.5 now against 40 saved gives 1.5.
					float diff = timer.Value - Saves.GetTimeForLevel (Saves.GetIDDefi (), indexTime);
					GameObject ob = Instantiate<GameObject> (txtPrefab);
					ob.transform.SetParent (txt.transform);
					ob.GetComponent<RectTransform> ().anchoredPosition = Vector3.zero;
					ob.GetComponent<RectTransform> ().localScale = new Vector3 (0.3f, 0.3f, 0.3f);
					ob.GetComponent<ComparativeTime> ().SetAttributes (diff, 1, 2);
					ob.GetComponent<ComparativeTime> ().Run ();
				}
			} else {
				if (!float.IsNaN (Saves.GetTimeForLevelBonus (Saves.GetIDDefiBonus (), indexTime))) {
					float diff = timer.Value - Saves.GetTimeForLevelBonus (Saves.GetIDDefiBonus (), indexTime);
					GameObject ob = Instantiate<GameObject> (txtPrefab);
					ob.transform.SetParent (txt.transform);
					ob.GetComponent<RectTransform> ().anchoredPosition = Vector3.zero;
					ob.GetComponent<RectTransform> ().localScale = new Vector3 (0.3f, 0.3f, 0.3f);
					ob.GetComponent<ComparativeTime> ().SetAttributes (diff, 1, 2);
					ob.GetComponent<ComparativeTime> ().Run ();
				}
			}
			// Stored before indexDefiLevel advances, so slot i holds the time at the end of level
			// i.
			timeEachLvl [indexTime] = timer.Value;
			indexTime++;
			indexDefiLevel++;
			if (!StaticsVariables.bonus) {
				Load (Defi.Defis [Saves.GetIDDefi ()] [indexDefiLevel]);
			} else {
				Load (Defi.DefiBonus [Saves.GetIDDefiBonus ()] [indexDefiLevel]);
			}
			music.SetIndexLevel (indexDefiLevel);
		} else {
			Load (StaticsVariables.IDLevel + 1);
		}
	}
	public void Load(int IDLevel){
		if (StaticsVariables.mode == 0) {
			if (!StaticsVariables.bonus) {
				// Loading the first level of the challenge restarts the run clock from 0, as a
				// retry from level 0 does.
				if (IDLevel == Defi.Defis [Saves.GetIDDefi ()] [0]) {
					timer.SetValue (0);
					txt.text = System.Math.Round (timer.Value, 2).ToString ();
				}
			} else {
				if (IDLevel == Defi.DefiBonus [Saves.GetIDDefiBonus ()] [0]) {
					timer.SetValue (0);
					txt.text = System.Math.Round (timer.Value, 2).ToString ();
				}
			}
		}
		// Ads start only after challenge 1 and while ads are enabled. Every nbreLevelBeforeAds
		// loads, an ad is shown and the game pauses until CancelRemoveAds. The pause happens even
		// when no ad is ready, which counts as a failed ad.
		if (Saves.GetIDDefi () > 1 && Saves.HasAds()) {
			StaticsVariables.nbreLvlPasse++;
			if (StaticsVariables.nbreLvlPasse >= StaticsVariables.nbreLevelBeforeAds) {
				StaticsVariables.nbreLvlPasse = 0;
				if (Advertisement.IsReady ()) {
					ShowOptions options = new ShowOptions {
						resultCallback = HandleShowResult
					};
					Advertisement.Show (string.Empty, options);
				} else {
					HandleShowResult (ShowResult.Failed);
				}
				// Set so that the Pause(false) in Run, reached through InitLvl below, does not
				// undo this pause.
				ExtraPause = true;
				Pause (true);
			}
		}
		InitLvl (IDLevel);
	}
	/// <summary>
	/// A finished, a skipped and a failed ad all open the remove-ads panel, whose CancelRemoveAds
	/// ends the pause.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			GrpMarreDesPubs.SetActive(true);
				break;
		case ShowResult.Skipped:
			GrpMarreDesPubs.SetActive(true);
				break;
		case ShowResult.Failed:
			GrpMarreDesPubs.SetActive(true);
				break;
		}
	}
	public void Retry(){
		if(PlayerPrefs.GetInt("Sound")==1){
			AudioListener.pause = false;
		}
		if(Saves.GetChallengeRunning()==Saves.GetIDDefi ()){
			Saves.ClearRunningCha ();
		}
		LoadScene ("Game");
	}
	public void LoadScene(string nameScene){
		SceneManager.LoadScene (nameScene);
	}
	/// <summary>
	/// Returns false and changes nothing when asked to unpause while an ad is showing; pausing
	/// always returns true.
	/// </summary>
	public bool Pause(bool mustPause){
		if (mustPause) {
			Time.timeScale = 0;
			leftPad.SetActif (false);
			rightPad.SetActif (false);
			isPaused = true;
			return true;
		} else {
			if(!Advertisement.isShowing){
				Time.timeScale = 1;
				leftPad.SetActif (true);
				rightPad.SetActif (true);
				isPaused = false;
				return true;
			}else return false;
			
		}
	}
	public bool IsPaused(){
		return isPaused;
	}
	public ParametersLevel GetCurrentLevel(){
		return currentLvl.GetComponent<ParametersLevel> ();
	}
	/// <summary>
	/// Zeroes velocity, position and rotation, then deactivates the player; Run is what activates
	/// it again.
	/// </summary>
	public void StopPlayer(){
		FreezePlayerInputs (true);
		StaticsVariables.perso.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		StaticsVariables.perso.transform.position = Vector2.zero;
		StaticsVariables.perso.transform.eulerAngles= Vector2.zero;
		StaticsVariables.perso.SetActive (false);
	}
	/// <summary>
	/// Stores the run's position so a later Start can resume it. A regular run is saved only when
	/// it is the running challenge, with the first indexTime splits as one array. A bonus run
	/// always marks itself as running and stores its splits one by one.
	/// </summary>
	public void SaveRunningCha(){
		if (!StaticsVariables.bonus) {
			if (Saves.GetIDDefi () == Saves.GetChallengeRunning ()) {
				// on enregistre où on en est :
				Saves.SetLevelRunning (indexDefiLevel);
				Saves.SetTimeChallengeRunning (timer.Value);
				float[] timeEachLvlDone = new float[indexTime];
				for (int i = 0; i < timeEachLvlDone.Length; i++) {
					timeEachLvlDone [i] = timeEachLvl [i];
				}
				Saves.SetTimeEachLvl (timeEachLvlDone);
			}
		} else {
			Saves.SetChallengeBonusRunning (Saves.GetIDDefiBonus ());
			Saves.SetLevelBonusRunning (indexDefiLevel);
			Saves.SetTimeChallengeBonusRunning (timer.Value);
			for (int i = 0; i < indexTime; i++) {
				Saves.SetTimeEachLvlBonus (i, timeEachLvl [i]);
			}
		}
	}
	void OnApplicationQuit(){
		SaveRunningCha ();
	}
		
	/// <summary>
	/// Ends the ad pause. If an ad is still showing, Pause(false) fails here, but with extraPause
	/// cleared, Update retries it every frame.
	/// </summary>
	public void CancelRemoveAds(){
		GrpMarreDesPubs.SetActive (false);
		ExtraPause = false;
		Pause (false);
	}
}
