/*
 * Switches the main menu between four panels using an integer screen state stored in
 * StaticsVariables, so other code can read it. Setting ScreenState stores the value and shows the
 * matching panel at once. State 2 opens the normal challenge panel and state 3 the bonus panel;
 * each sets StaticsVariables.bonus and refreshes that panel. Further handlers cover the Escape
 * key, Play Games sign-in, achievements, leaderboards and the left-handed toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class MenuManager : MonoBehaviour
{
	public GameObject menuPanel;
	public GameObject modePanel;
	public GameObject defiPanel;
	public GameObject bonusPanel;
	public GameObject retourButton;
	public bool noAds;

	public Text gaucheText;
	public Text droiteText;

	public Scene_Manager sceneManager;

	public static class State
	{
		public const int Main = 0;
	}

	/// <summary>
	/// The setter applies the change immediately; unknown values show the main panel.
	/// </summary>
	public int ScreenState //displayed screens (playing screen, option screen, ...)
	{
		get
		{
			return StaticsVariables.menuCurrentScreenState;
		}
		set
		{
			StaticsVariables.menuCurrentScreenState = value;
			ChangeScreenState();
		}
	}

	void Awake()
	{
		// Challenge 0 is unlocked on every launch, so the first challenge can always be played.
		if (!Saves.IsDefiUnlock (0)) {
			Saves.UnlockDefi (0);
		}
		if(noAds)
		{
			Saves.RemoveAds();
		}
		if (Saves.hasViewHowTo ()) {
			SetMode (0);
		}
			
		SetTextGauche ();
	}

	void Start()
	{
		ChangeScreenState();
		// Restores normal time scale on entering the menu, whatever an earlier scene set.
		Time.timeScale = 1.0f;
	}

	void Update()
	{
		// The back button is hidden only on the main screen.
		if (ScreenState == State.Main && retourButton.activeSelf) {
			retourButton.SetActive (false);
		} else if (ScreenState != State.Main && retourButton.activeSelf == false) {
			retourButton.SetActive (true);
		}
		
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if (ScreenState != State.Main) {
				PreviousScreenState ();
			
			} else {
				// Escape on the main screen exits the application.
				Application.Quit ();
			}
		}
	}
	public void PreviousScreenState()
	{
		// Both challenge panels go back to the mode screen (1); other states step down by one and
		// never go below 0.
		if (ScreenState == 2||ScreenState == 3) {
			StaticsVariables.menuCurrentScreenState = 1;
			ChangeScreenState ();

		} else {
			if (ScreenState - 1 >= 0) {
				StaticsVariables.menuCurrentScreenState -= 1;
			}
			ChangeScreenState ();
		}
	}

	void ChangeScreenState() //regulate displayed screen
	{
		switch (ScreenState)
		{
		case State.Main:
			menuPanel.SetActive(true);
			modePanel.SetActive(false);
			defiPanel.SetActive(false);
			bonusPanel.SetActive(false);	
			break;
		case 1:
			menuPanel.SetActive(false);
			modePanel.SetActive(true);
			defiPanel.SetActive(false);
			bonusPanel.SetActive(false);
			break;
		case 2:
			menuPanel.SetActive(false);
			modePanel.SetActive(false);
			defiPanel.SetActive(true);	
			StaticsVariables.bonus = false;
			defiPanel.GetComponent<DefiPanel>().RefreshUI();
			bonusPanel.SetActive(false);
			break;
		case 3:
			menuPanel.SetActive(false);
			modePanel.SetActive(false);
			defiPanel.SetActive(false);	
			bonusPanel.SetActive(true);
			StaticsVariables.bonus = true;
			bonusPanel.GetComponent<BonusPanel>().RefreshUI();
			break;
		default:
			menuPanel.SetActive(true);
			modePanel.SetActive(false);
			defiPanel.SetActive(false);
			bonusPanel.SetActive(false);
			break;
		}
	}
		
	public void SetMode(int mode)
	{
		StaticsVariables.mode = mode;
	}

	public void PlayButton()
	{
		if(Saves.DontWantToConnectToPlayGame()==false)
		{
			// Sign-in is attempted unless the player declined Play Games; the mode screen opens
			// either way.
			MultiplayerController.Instance.SignInAndStartMPGame();
		}
		ScreenState = 1; // Screen to chose mode 
	}

	public void ShowAchievements()
	{
		// Without an authenticated user, the button starts sign-in instead of opening the UI.
		if(PlayGamesPlatform.Instance.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			MultiplayerController.Instance.SignInAndStartMPGame();
		}
	}

	public void ShowLeaderboards()
	{
		if(PlayGamesPlatform.Instance.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			MultiplayerController.Instance.SignInAndStartMPGame();
		}
	}
		
	public void PressChallengeButton()
	{
		// The tutorial scene loads instead until the how-to has been viewed.
		if (Saves.hasViewHowTo ()) {
			SetMode (0);
			ScreenState = 2;
		} else {
			sceneManager.LoadScene ("HowToPlay");
		}
	}

	public void LeftHandedButton()
	{
		// Flips the saved handedness and shows the matching label.
		Saves.SetGauche (!Saves.IsGauche ());
		SetTextGauche ();
	}

	void SetTextGauche()
	{
		if (Saves.IsGauche () == false) {
			droiteText.gameObject.SetActive (true);
			gaucheText.gameObject.SetActive (false);
		
		} else {
			droiteText.gameObject.SetActive (false);
			gaucheText.gameObject.SetActive (true);
		}
	}
}
