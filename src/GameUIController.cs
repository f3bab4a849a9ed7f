/*
 * Runs the in-race HUD and menus. It shows and hides groups of UI objects, turns on-screen button
 * presses into input events, and reacts to gameplay, screenshot, block-unlock, ad and store
 * callbacks. Awake subscribes to singleton events. Death runs OnDie, which hides the HUD and shows
 * the die panel; a restart runs OnBorn, which restores the HUD, releases every input and counts
 * down daily-challenge efforts. Pause and Play work as a pair over the time scale, blur, menu fade
 * and replay recording. State shared across calls is the pause flag, the helmet-hidden flag, the
 * last screenshot, the chosen share target and the newly unlocked block.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIController : Singletone<GameUIController> {

	/// <summary>
	/// Objects that HideUI and ShowUI switch as one group. Null entries are skipped.
	/// </summary>
	public List<GameObject> UI = new List<GameObject>();

	public GameObject Menu;
	public AlphaFader MenuFader;
	public GameObject WinScreen;
	public GameObject DailyWinScreen;
	public GameObject MultiplayerWinScreen;
	
	public GameObject Helmet;
	
	public GameObject TimerPanel;
	public UnityEngine.UI.Button PauseButton;
	public UnityEngine.UI.Button HelmetButton;

	public InfoLabel InfoLabel;

	public GameObject DiePanel;
	public GameObject ScreenShotButton;
	public GameObject DiePanelAnim;
	public GameObject DownGradient;
	public GameObject UpGradient;
	public GameObject GameMenu;
	public GameObject ScreenshotPanel;
	public UnityEngine.UI.Image ScreenshotImage;
	public GameObject NormalReset;

	public GameObject EffortsIndicator;
	public UnityEngine.UI.Text EffortsText;

	public GameObject InGameEffortsIndicator;
	public UnityEngine.UI.Text InGameEffortsText;

	public GameObject MultiplayerEffortsIndicator;
	public UnityEngine.UI.Text MultiplayerEffortsText;

	public GameObject Go;
	public GameObject BreakButton;

	public GameObject BreakGyro;

	public GameObject TiltAngleIndicator;
	public GameObject LeftTilt;
	public GameObject RightTilt;

	/// <summary>
	/// Only Pause sets this to true and only Play sets it to false.
	/// </summary>
	private bool _IsPaused;
	public bool IsPaused { get { return _IsPaused; } }
	/// <summary>
	/// Counts MakeScreenShot calls on this instance. The first call sends "1" as the analytics
	/// value.
	/// </summary>
	private int ScreenShotCounter;
	/// <summary>
	/// Holds the last death screenshot from OnScreenShotMaker, which SaveToGalleryButtonClick
	/// saves. It stays null until the first one arrives.
	/// </summary>
	private Texture2D Screenshot;
	private Texture2D WinScreenshot;
	/// <summary>
	/// Each Go*WinScreen method sets this before it requests a screenshot, and OnWinScreenShotMaker
	/// reads it when the image arrives. If it was never set it keeps the default, FACEBOOK.
	/// </summary>
	private share_type social_type;

	/// <summary>
	/// Every event starts with an empty delegate, so it can be raised with no subscribers without a
	/// null check.
	/// </summary>
	public event System.Action OnGoPress = delegate {};
	public event System.Action OnGoRelease = delegate { };

	public event System.Action OnStopPress = delegate { };
	public event System.Action OnStopRelease = delegate { };

	public event System.Action OnTiltLeftPress = delegate { };
	public event System.Action OnTiltLeftRelease = delegate { };

	public event System.Action OnTiltRightPress =  delegate { };
	public event System.Action OnTiltRightRelease =  delegate { };

	/// <summary>
	/// Starts true so the first ShowHelmetButton goes ahead. Show and Hide each flip it, so each
	/// animation plays only once per change of state.
	/// </summary>
	private bool IsHelmetHideed = true;
	
	private const string CameraDieEffect = "CamerraDieEffect";
	
	private const int MAX_EFFORTS = 4;
	
	/// <summary>
	/// Stored by HandleBlockUnlockedAction so that the popup result handler knows which block's
	/// first track to load.
	/// </summary>
	private TrackBlockTemplate NewUnlockedBlock;
	
	void Awake() {
		// Gyro players get the gyro brake in place of the tilt buttons and the normal brake
		// button.
		if(Singletone<PlayerData>.Instance.ControlType == ControlType.gyro) {
			HideLeftRight();
			ShowGyroBreak();	
		}	
		
		Singletone<ScreenShotMaker>.Instance.OnScreenshotReady += OnScreenShotMaker;
		Singletone<ScreenShotMaker>.Instance.OnWinScreenshotReady += OnWinScreenShotMaker;
		Singletone<GamePlayController>.Instance.OnDieAction += OnDie;
		Singletone<GamePlayController>.Instance.OnRestartAction += OnBorn;
		// The FPS counter is set up only when testing mode is on.
		if (GoogleAnalyticsSettings.Instance.IsTestingModeEnabled) {
			Singletone<FPSCounter>.Instance.Init();
		}
		// This is a static event, so OnDestroy removes the handler to keep the event from calling
		// a destroyed controller.
		UnlockController.ActionBlockUnlocked += HandleBlockUnlockedAction;
	}
	
	void Start() {
		// Passing true shows the daily efforts without spending one. Later restarts go through
		// OnBorn, which passes false.
		UpdateChallengeEffortsIndicators(true);
		UpdateMultiplayerEffortsIndicators();	
	}
		
	


	#region Interface
	public void HideUI() {
		HideUI(null);
	}

	/// <summary>
	/// Pause passes GameMenu as skip so the menu stays visible while everything else is hidden.
	/// With null, every non-null entry is hidden. Gyro players also lose the gyro brake, and trick
	/// notifications are turned off.
	/// </summary>
	public void HideUI(GameObject skip) {
		foreach (GameObject obj in UI)
		{
			if(obj != null && obj != skip)
				obj.SetActive(false);
		}
	
		if(Singletone<PlayerData>.Instance.ControlType == ControlType.gyro) {
			BreakGyro.SetActive(false);	
		}	
		
		SingletonePrefab<TricksNotificationController>.Instance.SetActiveUI(false);
	}
		/// <summary>
		/// The gyro layout is applied again after the group is reactivated, so gyro players end
		/// with the tilt and brake buttons hidden and the gyro brake shown. The screenshot button
		/// stays visible only while the player is dead.
		/// </summary>
		public void ShowUI() {

			foreach (GameObject obj in UI)
			{
				if(obj != null)
					obj.SetActive(true);
			}
			
			if(Singletone<PlayerData>.Instance.ControlType == ControlType.gyro) {
				HideLeftRight();
				ShowGyroBreak();	
			}	
			
			if(!Singletone<GamePlayController>.Instance.IsDead) {
				ScreenShotButton.SetActive(false);
			}
			SingletonePrefab<TricksNotificationController>.Instance.SetActiveUI(true);
		}

	/// <summary>
	/// Leaves the Go button as it is and only swaps the normal brake for the gyro one.
	/// </summary>
	public void ShowGyroBreak() {
		BreakButton.SetActive(false);
		BreakGyro.SetActive(true);
	}

	public void ShowGoBreak() {
		Go.SetActive(true);
		BreakButton.SetActive(true);		
	}
	public void HideGoBreak() {
		Go.SetActive(false);
		BreakButton.SetActive(false);	

	}
	public void ShowLeftRight() {
		LeftTilt.SetActive(true);
		RightTilt.SetActive(true);
	}
	
	public void HideLeftRight() {
		LeftTilt.SetActive(false);
		RightTilt.SetActive(false);
	}

	#endregion
	
public void PlayClickSound ()
{
	ESoundManager.PlaySound("Sound/UI/Button_push");
}
	
    public void StartRace()
    {
        InfoLabel.ShowLabelWhite("go");
        // Marks the race as started, shows the "go" label and slides the helmet button away.
        Singletone<GamePlayController>.Instance.IsRaceStarted = true;
        HideHelmetButton();
    }
	
	public void RestartTrack() {
		Debug.Log("+++ RestartTrack");
		Singletone<GamePlayController>.Instance.RestartLevelGlobal();
	}
	
	/// <summary>
	/// Unlike RestartLevel, this has no dead check, so the screenshot panel can use it to restart
	/// after a death. It also flags the restart as a quick one.
	/// </summary>
	public void RestartLevelImmediate() {
		Debug.Log("+++ RestartLevelImmediate");
		Singletone<GamePlayController>.Instance.RestartLevel();
		Singletone<GamePlayController>.Instance.WasQuickRestart = true;
	}
	
	public void RestartLevel() {
		Debug.Log("+++ RestartLevel");
		// Does nothing while the player is dead. The die flow restarts through
		// RestartLevelImmediate instead.
		if (Singletone<GamePlayController>.Instance.IsDead) {
			return;
		}

		Singletone<GamePlayController>.Instance.RestartLevel();
	}

	public void ShowBlur() {
		// Each call adds another BlurEffect to the main camera, and HideBlur removes the first one
		// it finds, so calls are meant to be paired.
		BlurEffect b = Camera.main.gameObject.AddComponent<BlurEffect>();
		b.blurShader = Shader.Find("Hidden/BlurEffectConeTap");
		b.enabled = true;
	}

	public void HideBlur() {
		Destroy(Camera.main.gameObject.GetComponent<BlurEffect>());
	}

	#region Menu	
	/// <summary>
	/// Undoes Pause: sets the time scale back to 1, clears the pause flag, fades the menu out,
	/// removes the blur and resumes replay recording.
	/// </summary>
	public void Play ()
	{
        
        Debug.Log("+++ GameUIController Play");
       
		TimeManager.SetTimeScale(1, false);
		_IsPaused = false;
		MenuFader.FadeOut();
		
		SingletonePrefab<TricksNotificationController>.Instance.SetActiveUI(true); 
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(Menu, "GameMenuFadeOut");		
		HideBlur();

		
		Singletone<ST_ReplayController>.Instance.ResumeRecording();			
		
		if(Singletone<PlayerData>.Instance.ControlType == ControlType.gyro) {
			// The gyro layout is applied through Invoke by method name after 0.1 seconds, so the
			// string must match UpdateGyroUI if that method is renamed.
			Invoke("UpdateGyroUI", 0.1f);
		}
		
		if(Singletone<GamePlayController>.Instance.IsSingleRace) {
			Singletone<BikeCheckUIController>.Instance.EnableUI(true);
		}
	}
	
	/// <summary>
	/// Checks the control type again because it runs after a delay.
	/// </summary>
	void UpdateGyroUI() {
		if(Singletone<PlayerData>.Instance.ControlType == ControlType.gyro) {
			HideLeftRight();
			ShowGyroBreak();	
		}	
	}
	
	/// <summary>
	/// Popup result 1 leaves for the main menu. Any other result resumes the race by showing the
	/// HUD and then running Play.
	/// </summary>
	private void GiveUpAction(int action) {
		if(action == 1) {	
			GoMainMenu();
		} else {
			ShowUI();
			Play();	
		}
	} 
	
	public void NetworkGiveUpPopUp() {
		Singletone<PopUpController>.Instance.ShowPopUp(PopUp.multiplayer_give_up, GiveUpAction);	       
	}
	
	/// <summary>
	/// In a network race the player leaves through the multiplayer controller's Quit and is flagged
	/// as returning to multiplayer. Otherwise the map scene is loaded directly.
	/// </summary>
	public void GoMainMenu ()
	{
		Debug.Log("+++ GoMainMenu");
		TimeManager.SetTimeScale(1, true);
			
		if(Singletone<GamePlayController>.Instance.IsNetworkRace) {
			Singletone<PlayerData>.Instance.UserReturnedToMultiplayer = true;
			Singletone<GamePlayController>.Instance.MultiplayerController.Quit();
		} else {
			SA_Singleton<LevelLoader>.instance.LoadLevel(Scene.Map);		
		}
		
	}

	public void GoSofa() {
		Debug.Log("+++ GoSofa");
		TimeManager.SetTimeScale(1, true);
		SA_Singleton<LevelLoader>.instance.LoadLevel(Scene.Garage);
	}

	/// <summary>
	/// Loads the same scene as GoSofa, but first sets the flag for returning to bike selection.
	/// </summary>
	public void GoGarage() {
		Debug.Log("+++ GoGarage");
		TimeManager.SetTimeScale(1, true);
		Singletone<PlayerData>.Instance.UserReturnedToChooseBike = true;
		SA_Singleton<LevelLoader>.instance.LoadLevel(Scene.Garage);
	}
	
	//Use For Multiplayer and SinglePlayer
	public void AdsButtonClick() {
		// Both branches call a private method by name after half a second.
		if(Singletone<GamePlayController>.Instance.IsNetworkRace) {
			Invoke("MultiplayerMenuAdButtonClick", 0.5f);
		} else {
			Invoke("SinglePlayerMenuAdButtonAction", 0.5f);
		}
	}
	
	///==================================SINGLE_PLAYER_start=======
	private void SinglePlayerMenuAdButtonAction() {
		// Daily mode shows no ad here. Otherwise the placement id depends on whether the reward
		// multiplier is exactly 1, and VideoCallback_End is registered as the reward callback.
		if(Singletone<GamePlayController>.Instance.IsDailyMode) {
			Debug.Log("+++ ShowEndAd DailyMode");
			return;
		}
		if(Adunion4Unity.gameReward == 1) {
			Adunion4Unity.Instance.ShowVideoAd("20");
		}
		else {
			Adunion4Unity.Instance.ShowVideoAd("21");
		}
    AdVedioCallBack.Instance.SetCallback(VideoCallback_End);
  }
	///==================================SINGLE_PLAYER_end=========
	
	private void MultiplayerMenuAdButtonClick() {
		ST_AnalyticManager.SendEvent("AdView", "MultiplayerInGame", Singletone<PlayerData>.Instance.SessionCounter.ToString());
		// Requests a rewarded video worth one multiplayer effort, after logging the session
		// counter as an analytics event.
		SA_Singleton<ST_AdMediationController>.Instance.StartVideoAd(new AdRewardTemplate(AdRewardType.multiplayer_efforts, 1), "MultiplayerInGame");
	}
	
	private void ShowDailyWinScreen() {
		DailyWinScreen.SetActive(true);
		DailyWinScreen.GetComponent<DailyWinScreen>().BeginAction();
	}
	
	private void ShowMultiplayerWinScreen() {


		MultiplayerWinScreen.SetActive(true);

		// The multiplayer controller fills the win screen component with its race data.
		Singletone<GamePlayController>.Instance.MultiplayerController.FillUpWinScreen(MultiplayerWinScreen.GetComponent<MultiplayerWinScreen>());
	}
	//WIN!!!
	private void ShowSingleWinScreen ()
	{
		WinScreen.SetActive(true);
		WinScreen.GetComponent<NewWinScreen>().SetAllValues();
		
		
		// Calls RateUs by name after 2.5 seconds.
		Invoke("RateUs", 2.5f);
		Singletone<GamePlayController>.Instance.SentMoneyStateAnalytic();
		// From this point on, screenshots from OnScreenshotReady no longer open the death
		// screenshot panel.
		Singletone<ScreenShotMaker>.Instance.OnScreenshotReady -= OnScreenShotMaker;
		
	}
	
	
	

	//Has a STATE  "On Pause" or not
	public void Pause ()
	{	
		Debug.Log("+++ Pause");
		// Sets the pause flag and freezes time before the menu and blur are shown.
		_IsPaused = true;
		TimeManager.SetTimeScale(0, false);
		
		// GameMenu must be active before HideUI(GameMenu) so that skipping it leaves it visible.
		GameMenu.SetActive(true);
		
		SingletonePrefab<TricksNotificationController>.Instance.SetActiveUI(false);
		
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(Menu);
		MenuFader.FadeIn();
		
		ShowBlur();
		HideUI(GameMenu);	
		
		Singletone<ST_ReplayController>.Instance.PauseRecording();
		
		if(Singletone<GamePlayController>.Instance.IsSingleRace) {
			Singletone<BikeCheckUIController>.Instance.EnableUI(false);
		}
	}

	public void FinishRace () 	
	{
		// Time is set back to normal speed before the win screen appears. Daily mode is checked
		// before network mode, so a race flagged as both shows the daily win screen.
		TimeManager.SetTimeScale(1, true);
		
		HideUI();
		
		ShowBlur();
		MenuFader.FadeIn();
		
		if(Singletone<GamePlayController>.Instance.IsDailyMode) {
			ShowDailyWinScreen();
		} else if(Singletone<GamePlayController>.Instance.IsNetworkRace) {
			ShowMultiplayerWinScreen();
		} else {
			ShowSingleWinScreen();	
		}	
	}
	

	#endregion
	
	#region Tilt
	/// <summary>
	/// The four tilt methods only raise their press and release events. Listeners in other classes
	/// carry out the movement.
	/// </summary>
	public void TitlLeft(){
		OnTiltLeftPress();
	}
	
	public void TitlLeftReleace(){
		OnTiltLeftRelease();
	}
	
	public void TitRight(){
		OnTiltRightPress();
	}
	
	public void TitRightReleace(){
		OnTiltRightRelease();
	}	
	#endregion
	
	#region Share
	public void WatchReplay() {
		// While replay is off, a warning popup is shown. Accepting it (result 1) only turns replay
		// on, and the player must press again to share.
		if(!Singletone<PlayerData>.Instance.RePlayState) {
			Singletone<PopUpController>.Instance.ShowPopUp(PopUp.everyplay_warning, EveryPlayPopUpHandler);	
		} else {
			Singletone<ST_ReplayController>.Instance.ShareNewVideo();
		}
	}
	
	private void RateUs(){
			Debug.Log("+++ this.WinScreen.GetComponent<NewWinScreen>().RateIt();");
	}
		
	private void EveryPlayPopUpHandler(int actionType) {
		if(actionType == 1) {
			Singletone<PlayerData>.Instance.RePlayState = true;
		}
		
	}
	
	#endregion
	
	#region Challenge 
	/// <summary>
	/// Works only in daily mode. It swaps the reset button and timer for the efforts counters and
	/// spends one effort unless isFirst is set. For example, with 1 effort left a restart drops it
	/// to 0 and shows "0". The progress is then kept, the restart counter goes up by one and the
	/// no-efforts popup opens.
	/// </summary>
	private void UpdateChallengeEffortsIndicators(bool isFirst = false) {
		if(Singletone<GamePlayController>.Instance.IsDailyMode) {
			NormalReset.SetActive(false);
			EffortsIndicator.SetActive(true);
			InGameEffortsIndicator.SetActive(true);
			TimerPanel.SetActive(false);
			
			if(!isFirst) {
				Singletone<DailyChallengeController>.Instance.DecrementEfforts();
			}

			var efforts = Singletone<DailyChallengeController>.Instance.GetEfforts();
			
			EffortsText.text = efforts.ToString();
			InGameEffortsText.text = efforts.ToString();	
			
			if (efforts < 1) {
				Singletone<DailyChallengeController>.Instance.RemainProgress();
				Singletone<PlayerData>.Instance.DailyChallengeCurrentProgressCounter += 1;				
				CreatePopUpNoEfforts();
			
		}
	}	
	}
	
	#endregion
	
	#region Multiplayer
	private void UpdateMultiplayerEffortsIndicators() {
		if(Singletone<GamePlayController>.Instance.IsNetworkRace) {
			// Set once from Start. Later changes to the efforts count do not refresh this text.
			MultiplayerEffortsText.text = Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts.ToString();
		}	
	}
	#endregion
	
	#region Mobile Controll 
	/// <summary>
	/// Gas and Break raise press and release events in the same way as the tilt methods, and OnBorn
	/// calls the release methods directly.
	/// </summary>
	public void Gas() {
		OnGoPress();
	}
	
	public void ReelaseGas() {
		OnGoRelease();
	}

	public void Break() {
		OnStopPress();
	}
	
	public void ReelaseBreak() {
		OnStopRelease();
	}
	#endregion
	
	#region Helmet
	//This is Helmet button.
	public void UseHelmetClick() {
		Singletone<GamePlayController>.Instance.OnUseHelmet();
	}
	
	public void ShowHelmetButton() {
		Debug.Log("+++ ShowHelmetButton");
		// Returns early if the button is already shown, or in daily or tutorial mode.
		if (!IsHelmetHideed || Singletone<GamePlayController>.Instance.IsDailyMode || Singletone<GamePlayController>.Instance.IsTutorialMode) {
			return;
		}
		
		HelmetButton.gameObject.SetActive(true);
		// The helmet count is refreshed before the slide-in animation plays.
		HelmetButton.GetComponentInChildren<HelmentCountDsiplay>().UpdateCount();
		IsHelmetHideed = false;

		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(Helmet);
	}
	
	public void HideHelmetButton() {
		if (IsHelmetHideed) {
			return;
		}
		
		IsHelmetHideed = true;
		// Plays the animation backwards but leaves the button's GameObject active.
		Singletone<AnimationManager>.Instance.PlayAnimationBackwardAnyway(Helmet);
	}
	#endregion
	
	#region Die/Screenshot
	//Response for ScreenShot Button: "Base on GameplayController... while OnDie!"
	public void MakeScreenShot() {
		Debug.Log("+++ MakeScreenShot");
		// The die panel and the button are hidden first. The image comes back later through
		// OnScreenShotMaker.
		DiePanel.SetActive(false);
		ScreenShotButton.SetActive(false);
		++ScreenShotCounter;
		ST_AnalyticManager.SendEvent("Screenshots", Application.loadedLevelName, ScreenShotCounter.ToString());
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(false);
	}

	public void SaveToGalleryButtonClick() {
		Debug.Log("+++ SaveToGalleryButtonClick");
		
		// Saves the texture kept from the last death screenshot, then shows the success message
		// right after the call.
		SA_Singleton<UM_Camera>.instance.SaveImageToGalalry(Screenshot);
		AndroidMessage.Create("Success", "Screenshot successfully saved to Gallery");
	}

	public void ScreenshotBackPanelClick() {
		// Closes the panel, removes the blur that OnScreenShotMaker added, and restarts at once
		// even though the player is dead.
		SetScreenshotPanelAnimation(false);
		HideBlur();
		RestartLevelImmediate();
	}

	#region RateIt
	private void SetScreenshotPanelAnimation(bool visible) {
		ScreenshotPanel.GetComponent<Animator>().SetBool("Visible", visible);
	}
	#endregion

	#region Social
	/// <summary>
	/// Each win-screen share button waits half a second, then the matching Go*WinScreen method
	/// records the target and requests a screenshot with the win flag set.
	/// </summary>
	public void ShareFacebookWinScreenButtonClick() {
		Invoke("GoFacebookWinScreen", 0.5f);
	}
	
	public void ShareTwitterWinScreenButtonClick() {
		Invoke("GoTwitterWinScreen", 0.5f);
	}
	
	public void ShareGooglePlusWinScreenButtonClick() {
		Invoke("GoGooglePlusWinScreen", 0.5f);
	}
	
	public void ShareInstagramWinScreenButtonClick() {
		Invoke("GoInstagramWinScreen", 0.5f);
	}

	public void ShareFacebookButtonClick() {
		Debug.Log("+++ ShareFacebookButtonClick");
	}
	
	public void ShareTwitterButtonClick() {
		Debug.Log("+++ ShareTwitterButtonClick");	
	}
	
	public void ShareGooglePlusButtonClick() {
		Debug.Log("+++ ShareGooglePlusButtonClick");
	}
	
	public void ShareInstagramButtonClick() {
		Debug.Log("+++ ShareInstagramButtonClick");
	}
	
	/// <summary>
	/// Read only by OnWinScreenShotMaker to choose the share route.
	/// </summary>
	private enum share_type {
		FACEBOOK,
		TWITTER,
		INSTA,
		GPLUS
	}
	
	private void GoFacebookWinScreen() {
		Debug.Log("+++ GoFacebookWinScreen");
		social_type = share_type.FACEBOOK;
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(true);
	}

	private void GoTwitterWinScreen() {
		Debug.Log("+++ GoTwitterWinScreen");
		social_type = share_type.TWITTER;
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(true);
	}

	private void GoGooglePlusWinScreen() {
		Debug.Log("+++ GoGooglePlusWinScreen");	
		social_type = share_type.GPLUS;
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(true);
	}
	
	private void GoInstagramWinScreen() {
		Debug.Log("+++ GoInstagramWinScreen");
		social_type = share_type.INSTA;
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(true);
	}
	#endregion
	#endregion Social
			
	#region Daily
	private void CreatePopUpNoEfforts() {
		
		var popupTpl = SA_Singleton<PopUpConfig>.instance.GetPopUpTemplate(PopUp.no_efforts_left);
		// The player has to pick a button, because a click outside does not close the popup.
		popupTpl.CloseByAnyClick = false;
		// Shows the coin price on the "restore for coins" button; the popup template is changed in
		// place before it is shown.
		popupTpl.Buttons[1].AdditiveText = NonMonoSingleton<DailyChallengeConfig>.Instance.GetCurrentDailyChallengeTpl.CoinsToRestore.ToString();
		
		Singletone<PopUpController>.Instance.ShowPopUp(popupTpl, HandlePopUpDailyNoEfforts);
		// The game is frozen only after the popup has been asked to show.
		TimeManager.SetTimeScale(0f, true);
	}
	
	/// <summary>
	/// The result is shifted by one, so result -1 is Exit, 0 is the ad and 1 is buying with coins.
	/// Result 1 matches Buttons[1], which shows the coin price. Any other result leaves the type
	/// empty, but the analytics below are still sent.
	/// </summary>
	private void HandlePopUpDailyNoEfforts(int result) {
		string type = string.Empty;
		
		switch(result + 1) {    // EXIT 			
				case 0 :	
					type = "Exit"; 
					TimeManager.SetTimeScale(1f, true); 
					Singletone<PopUpController>.Instance.DismissPopUp();
					GoSofa();
					break;
				case 1 : //ADVERTISE GO AD! 		
					Debug.Log("+++ HandlePopupDailyNoEfforts"); 
					// RestartAfterAd removes itself when the ad closes, so each ad choice adds one
					// handler.
					ST_AdMediationController.AdClosed += RestartAfterAd;				
					type = "Advertise";
					ST_AnalyticManager.SendEvent("AdView", "DailyEffortsRestore", Singletone<PlayerData>.Instance.SessionCounter.ToString());
					SA_Singleton<ST_AdMediationController>.Instance.StartVideoAd(new AdRewardTemplate(AdRewardType.challenge_efforts, 1), "DailyChallengeEfforts");
					break;
				case 2 :{	//BUY EFFORTS
						
						if(Singletone<MoneyController>.Instance.PurchaseDailyChalangeRefil(NonMonoSingleton<DailyChallengeConfig>.Instance.GetCurrentDailyChallengeTpl)) {
							type = "Coins";		
							Singletone<DailyChallengeController>.Instance.RestoreEfforts();
							TimeManager.SetTimeScale(1f, true);
							SA_Singleton<LevelLoader>.instance.LoadDailyTrack();
						} else {
							// If the purchase fails, the popup is shown again once the store
							// closes. The current popup is dismissed in both cases.
							StoreUIController.ActionStoreHide += HandleActionStoreHide;	
						}									
										
						Singletone<PopUpController>.Instance.DismissPopUp();
					}
					break;	
		}
		
					// Runs for every result, with the chosen type label.
					ST_AnalyticManager.SendEvent("DailyChallenge " + Singletone<PlayerData>.Instance.DailyChallengeProgress,
		 		 							"Restart "+Singletone<PlayerData>.Instance.DailyChallengeCurrentProgressCounter, type);

					var template = new Dictionary<string, object>() {
					{"Number",Singletone<PlayerData>.Instance.DailyChallengeProgress},
					{"Type", type}
					};
					
					ST_AnalyticManager.SendEvent(EventName.DailyChalangeRestore, template);	

	}
	
	private void HandleActionStoreHide() {
		// Removes itself first, so one store close reopens the popup only once.
		StoreUIController.ActionStoreHide -= HandleActionStoreHide;
		CreatePopUpNoEfforts();
	}
	
	private void RestartAfterAd() {
		ST_AdMediationController.AdClosed -= RestartAfterAd;
		
		// Reloads only if the ad restored at least one effort. Otherwise the popup stays open and
		// time stays frozen.
		if(Singletone<DailyChallengeController>.Instance.GetEfforts() > 0) {
			Singletone<PopUpController>.Instance.DismissPopUp();	
			TimeManager.SetTimeScale(1f, true);
			SA_Singleton<LevelLoader>.instance.LoadDailyTrack();			
		}
	
	}
	#endregion
	
							
	#region UnlockController Events
	private void HandleBlockUnlockedAction(TrackBlockTemplate block) {
		Debug.Log("HandleBlockUnlockedAction");
		
		NewUnlockedBlock = block;
		// The chosen block is stored before the popup opens, because the result handler reads it
		// later.
		Singletone<PopUpController>.Instance.ShowPopUp(PopUp.next_block_unlocked, OnBlockUnlockedResult);
	}
	
	private void OnBlockUnlockedResult(int buttonId) {
		
		switch(buttonId) {
		case -1 :
				// Only button id -1 loads a track; every other id just closes the popup.
				SA_Singleton<LevelLoader>.instance.LoadTrack(NonMonoSingleton<TracksConfig>.Instance.GetTrackTemplate(NewUnlockedBlock.FirstTrackIndex));
			break;
		 default :
		break;
		}
	}
	#endregion

	
	#region ScreenshotMaker Events
	private void OnScreenShotMaker(Texture2D img) {
		
		ShowBlur();
		
		// Kept for SaveToGalleryButtonClick.
		Screenshot = img;
		Sprite s = Sprite.Create(img, new Rect(0, 0, img.width, img.height), new Vector2(0.5f, 0.5f));
		
		
		// The frame's height is set from its width and the screen ratio. On 1920×1080, aspect is
		// 1920/1080 ≈ 1.78, so a 400-wide rect becomes about 711 high. Its x, y and width are
		// kept.
		var aspect = (float)Screen.height/Screen.width;
		
		var rectHeightDependence = ScreenshotImage.gameObject.GetComponent<UIHightDependence>();
		rectHeightDependence.InitialRect = new Rect(rectHeightDependence.InitialRect.x,
														rectHeightDependence.InitialRect.y,
														rectHeightDependence.InitialRect.width,
														rectHeightDependence.InitialRect.width*aspect);
		
		ScreenshotPanel.SetActive(true);
		SetScreenshotPanelAnimation(true);

		ScreenshotImage.sprite = s;
		// Freezes the game behind the panel. ScreenshotBackPanelClick leaves through a quick
		// restart.
		TimeManager.SetTimeScale(0, true);
	}
	
	private void OnWinScreenShotMaker(Texture2D img) {
		WinScreenshot = img;
		
		// Each case logs a share action and then hands the image to that service's share call.
		// Google+ goes through an Android share intent.
		switch(social_type) {
			
			case share_type.FACEBOOK : 
					new WS_SocialAction(WS_SocialType.FACEBOOK ,WS_SocialActionAction.SHARE).Send();
					UM_ShareUtility.FacebookShare(string.Empty, WinScreenshot);					
					break;
					
			case share_type.TWITTER : 
					new WS_SocialAction(WS_SocialType.TWITTER, WS_SocialActionAction.SHARE).Send();
					UM_ShareUtility.TwitterShare("@StickmanTrials #StickmanTrials", WinScreenshot);
					break;
					
			case share_type.INSTA : 
					new WS_SocialAction(WS_SocialType.INSTAGRAM, WS_SocialActionAction.SHARE).Send();
					UM_ShareUtility.InstagramShare(WinScreenshot);
					break;
					
			case share_type.GPLUS : 				
					new WS_SocialAction(WS_SocialType.GOOGLEPLUS, WS_SocialActionAction.SHARE).Send();
					AndroidSocialGate.StartShareIntent("Stickman Trials", string.Empty, WinScreenshot, "apps.plus");
					break;
		}
		
	}
	#endregion	
	
	#region GameplayController Events
	private void OnDie() {
		// Hides the whole HUD group, then shows the die panel with its screenshot button and plays
		// the panel and gradient animations forwards.
		HideUI();
		DiePanel.SetActive(true);
		ScreenShotButton.SetActive(true);
		
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(DiePanelAnim);
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(UpGradient);
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(DownGradient);
	}
	
	
	private void OnBorn() {
		// The tutorial shows only the Go, brake and tilt buttons and removes the helmet object.
		// Other modes restore the full HUD.
		if(!Singletone<GamePlayController>.Instance.IsTutorialMode) {
			ShowUI();
		} else {
			Helmet.SetActive(false);
			HideUI();
			ShowGoBreak();
			ShowLeftRight();	
		}
		
		HideDieUI();
		// Releases every input, so a button held when the player died does not stay pressed after
		// the restart.
		ReelaseGas();
		ReelaseBreak();
		TitRightReleace();
		TitlLeftReleace();

		// Every child Animator gets "Normal" set to true.
		foreach (Animator anim in GetComponentsInChildren<Animator>()) {
			anim.SetBool("Normal", true);
		}
		
		// Spends one daily effort on each restart. See UpdateChallengeEffortsIndicators.
		UpdateChallengeEffortsIndicators(false);
	}
	
		/// <summary>
		/// Reverses the die state by hiding the panel and button and playing the gradients
		/// backwards.
		/// </summary>
		public void HideDieUI() {
		DiePanel.SetActive(false);
		ScreenShotButton.SetActive(false);
		
		Singletone<AnimationManager>.Instance.PlayAnimationBackwardAnyway(UpGradient);
		Singletone<AnimationManager>.Instance.PlayAnimationBackwardAnyway(DownGradient);
	}
	
	#endregion
	
	void OnDestroy() {
		// Removing a handler that was never added does nothing in C#, so all three removals can
		// run whatever paths were taken.
		UnlockController.ActionBlockUnlocked -= HandleBlockUnlockedAction;
		ST_AdMediationController.AdClosed -= RestartAfterAd;
		StoreUIController.ActionStoreHide -= HandleActionStoreHide;
	}
	
	
	/// <summary>
	/// Hides the win screen's ad button and label, then pays this race's earned cash times the
	/// reward multiplier.
	/// </summary>
	public void VideoCallback_End() {
    Singletone<NewWinScreen>.Instance.Advertising.SetActive(false);
    Singletone<NewWinScreen>.Instance.AdvertisingLabel.SetActive(false);
    int addMoney = Singletone<GamePlayController>.Instance.Stats.EarnedCash;
    // With EarnedCash 150 and a multiplier of 2, 300 is added, and the toast shows 300 because the
    // product is computed before it is joined to the string.
    Singletone<MoneyController>.Instance.AddMoney(addMoney * Adunion4Unity.gameReward, ST_MoneyRewardType.AdvertisingReward);
    Adunion4Unity.Instance.Toast("Congratulation ! Get extra reward:" + addMoney * Adunion4Unity.gameReward);
  }
}
