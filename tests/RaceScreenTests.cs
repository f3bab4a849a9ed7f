/*
 * Each test builds the race screen with RaceScreen.Build from optional "Owner.Field=value"
 * settings, drives its GameUIController, and then checks which objects are active, the shared
 * singletons and the text written to the console. The console is redirected into the per-test Log,
 * so Count can tally lines the world prints, such as sounds, animations, analytics events and
 * level loads. World.Advance moves the clock forward for delayed actions. The assembly attribute
 * serializes the tests because every test reads the same static state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The race screen as the example builds it; the world is static, so tests run one at a time.
public partial class RaceScreenTests {
	/// <summary>
	/// xUnit creates a new class instance for every test, so each test starts with an empty writer.
	/// </summary>
	StringWriter Log = new StringWriter();
	/// <summary>
	/// These properties fetch the singleton again on every access rather than caching it.
	/// </summary>
	static GamePlayController Game { get { return Singletone<GamePlayController>.Instance; } }
	static PlayerData Player { get { return Singletone<PlayerData>.Instance; } }
	static PopUpController Popups { get { return Singletone<PopUpController>.Instance; } }
	/// <summary>
	/// This is null while the camera has no BlurEffect, so the tests compare it with null to see
	/// whether the blur is on.
	/// </summary>
	static BlurEffect Blur { get { return Camera.main.GetComponent<BlurEffect>(); } }

	public RaceScreenTests() {
		// Console.SetOut is process-wide, and that is only reliable because the tests never run in
		// parallel.
		Console.SetOut(Log);
	}

	/// <summary>
	/// Splitting on the whole text gives one more piece than there are non-overlapping matches, so
	/// "a X b X" split on "X" gives 3 pieces and a count of 2.
	/// </summary>
	int Count(string text) {
		return Log.ToString().Split(text).Length - 1;
	}

	[Fact]
	public void StartUpInGyroModeShowsTheGyroLayoutAndTestingModeTheFpsCounter() {
		GameUIController ui = RaceScreen.Build("PlayerData.ControlType=gyro", "GoogleAnalyticsSettings.IsTestingModeEnabled=true");
		// The flag is static, so it is reset at once to keep it out of later tests. The FPS
		// counter was already switched on during Build.
		GoogleAnalyticsSettings.Instance.IsTestingModeEnabled = false;
		Assert.False(ui.LeftTilt.activeSelf || ui.RightTilt.activeSelf || ui.BreakButton.activeSelf);
		Assert.True(ui.BreakGyro.activeSelf);
		Assert.True(Object.FindObjectOfType<FPSCounter>().gameObject.activeSelf);
	}

	[Fact]
	public void ControlsRaiseTheirEventsAndSwitchTheirButtons() {
		GameUIController ui = RaceScreen.Build();
		// Press handlers append an upper-case letter and release handlers a lower-case one, so the
		// final string proves each call raised only its own event, once, in call order.
		string pressed = "";
		ui.OnGoPress += () => pressed += "G";
		ui.OnGoRelease += () => pressed += "g";
		ui.OnStopPress += () => pressed += "B";
		ui.OnStopRelease += () => pressed += "b";
		ui.OnTiltLeftPress += () => pressed += "L";
		ui.OnTiltLeftRelease += () => pressed += "l";
		ui.OnTiltRightPress += () => pressed += "R";
		ui.OnTiltRightRelease += () => pressed += "r";
		ui.Gas(); ui.ReelaseGas(); ui.Break(); ui.ReelaseBreak(); ui.TitlLeft(); ui.TitlLeftReleace(); ui.TitRight(); ui.TitRightReleace();
		Assert.Equal("GgBbLlRr", pressed);
		ui.HideGoBreak(); ui.HideLeftRight();
		Assert.False(ui.Go.activeSelf || ui.BreakButton.activeSelf || ui.LeftTilt.activeSelf || ui.RightTilt.activeSelf);
		ui.ShowGoBreak(); ui.ShowLeftRight();
		Assert.True(ui.Go.activeSelf && ui.BreakButton.activeSelf && ui.LeftTilt.activeSelf && ui.RightTilt.activeSelf);
		ui.ShowGyroBreak();
		Assert.True(!ui.BreakButton.activeSelf && ui.BreakGyro.activeSelf);
		// The object passed in stays visible while the pause button and the trick notifications
		// hide.
		ui.HideUI(ui.Go);
		Assert.True(ui.Go.activeSelf && !ui.PauseButton.gameObject.activeSelf);
		Assert.False(Object.FindObjectOfType<TricksNotificationController>().gameObject.activeSelf);
		ui.ShowUI();
		// While the rider is alive, ShowUI leaves the screenshot button hidden.
		Assert.True(ui.PauseButton.gameObject.activeSelf && !ui.ScreenShotButton.activeSelf);
		Assert.True(Object.FindObjectOfType<TricksNotificationController>().gameObject.activeSelf);
		ui.PlayClickSound();
		Assert.Equal(1, Count("PlaySound Sound/UI/Button_push"));
	}

	[Fact]
	public void ShowUIKeepsTheGyroLayoutAndTheScreenshotButtonOfADeadRider() {
		GameUIController ui = RaceScreen.Build("PlayerData.ControlType=gyro");
		ui.HideUI();
		// HideUI also hides the gyro brake. After the crash, ShowUI brings back the gyro layout
		// and adds the screenshot button.
		Assert.False(ui.BreakGyro.activeSelf);
		Game.Crash();
		ui.ShowUI();
		Assert.True(ui.BreakGyro.activeSelf && ui.ScreenShotButton.activeSelf && ui.Go.activeSelf);
		Assert.False(ui.LeftTilt.activeSelf || ui.BreakButton.activeSelf);
	}

	[Fact]
	public void StartRaceSaysGoStartsTheRaceAndHidesTheHelmet() {
		GameUIController ui = RaceScreen.Build();
		ui.ShowHelmetButton();
		ui.StartRace();
		Assert.Contains("go", ui.InfoLabel.GetComponent<Text>().text);
		Assert.True(Game.IsRaceStarted);
		// A speed of -1 means the helmet animation plays in reverse.
		Assert.Equal(-1, ui.Helmet.GetComponent<Animation>().speed);
	}

	[Fact]
	public void PauseFreezesTheRaceBehindTheMenuAndPlayResumesIt() {
		GameUIController ui = RaceScreen.Build();
		BikeCheckUIController bikeCheck = Singletone<BikeCheckUIController>.Instance;
		ui.Pause();
		Assert.Equal(0, Time.timeScale);
		Assert.True(ui.IsPaused && ui.GameMenu.activeSelf && ui.MenuFader.gameObject.activeSelf && Blur != null);
		Assert.False(ui.Go.activeSelf || Singletone<ST_ReplayController>.Instance.IsRecording || bikeCheck.gameObject.activeSelf);
		ui.Play();
		Assert.Equal(1, Time.timeScale);
		// Play starts the menu fade-out clip on the menu's animation.
		Assert.Equal("GameMenuFadeOut", ui.Menu.GetComponent<Animation>().playing);
		Assert.True(!ui.IsPaused && !ui.MenuFader.gameObject.activeSelf && Blur == null);
		Assert.True(Singletone<ST_ReplayController>.Instance.IsRecording && bikeCheck.gameObject.activeSelf);
	}

	[Fact]
	public void PlayInGyroModeRestoresTheGyroLayoutATenthOfASecondLaterAndLeavesBikeCheckOutsideSingleRaces() {
		GameUIController ui = RaceScreen.Build("PlayerData.ControlType=gyro", "GamePlayController.IsSingleRace=false");
		ui.Pause();
		ui.Play();
		ui.ShowLeftRight();
		// Two half-steps show that the gyro layout comes back only once 0.1 seconds have passed,
		// not before.
		World.Advance(0.05f);
		Assert.True(ui.LeftTilt.activeSelf);
		World.Advance(0.05f);
		Assert.True(!ui.LeftTilt.activeSelf && ui.BreakGyro.activeSelf);
		// Outside a single race, no bike check controller exists at all.
		Assert.Null(Object.FindObjectOfType<BikeCheckUIController>());
	}

	[Fact]
	public void RestartsPutTheRiderBackUnlessDeadAndRestartTrackReloads() {
		GameUIController ui = RaceScreen.Build();
		ui.HideUI();
		// RestartLevel restores the controls only while the rider is alive. After a crash only
		// RestartLevelImmediate revives the rider, and it marks the restart as quick.
		ui.RestartLevel();
		Assert.True(ui.Go.activeSelf);
		Game.Crash();
		ui.RestartLevel();
		Assert.True(Game.IsDead);
		ui.RestartLevelImmediate();
		Assert.True(!Game.IsDead && Game.WasQuickRestart);
		ui.RestartTrack();
		// The log keeps every load since the test began, so two Race loads are expected by this
		// point.
		Assert.Equal(2, Count("LoadLevel Race"));
	}

	[Fact]
	public void DeathShowsTheDiePanelAndRespawnReleasesTheControls() {
		GameUIController ui = RaceScreen.Build();
		string released = "";
		ui.OnGoRelease += () => released += "g";
		ui.OnStopRelease += () => released += "b";
		ui.OnTiltLeftRelease += () => released += "l";
		ui.OnTiltRightRelease += () => released += "r";
		Game.Crash();
		Assert.True(!ui.Go.activeSelf && ui.DiePanel.activeSelf && ui.ScreenShotButton.activeSelf);
		// The trailing number is the play direction: 1 plays the clip forward and -1 reverses it,
		// as the helmet test shows.
		Assert.Equal(1, Count("PlayAnimation DiePanelAnim DiePanelAnim 1"));
		Assert.Equal(1, Count("PlayAnimation UpGradient UpGradient 1"));
		Game.RestartLevel();
		Assert.True(ui.Go.activeSelf && !ui.DiePanel.activeSelf && !ui.ScreenShotButton.activeSelf);
		Assert.Equal(-1, ui.DownGradient.GetComponent<Animation>().speed);
		// Respawn releases the right tilt before the left, the opposite of the order the handlers
		// were added.
		Assert.Equal("gbrl", released);
		Assert.True(ui.ScreenshotPanel.GetComponent<Animator>().GetBool("Normal"));
	}

	[Fact]
	public void TutorialRespawnBringsBackOnlyTheDrivingButtons() {
		GameUIController ui = RaceScreen.Build("GamePlayController.IsTutorialMode=true");
		Game.Crash();
		Game.RestartLevel();
		Assert.True(ui.Go.activeSelf && ui.BreakButton.activeSelf && ui.LeftTilt.activeSelf && ui.RightTilt.activeSelf);
		Assert.False(ui.PauseButton.gameObject.activeSelf || ui.Helmet.activeSelf);
	}

	[Fact]
	public void DeathScreenshotOpensThePanelSavesItAndGoesBack() {
		GameUIController ui = RaceScreen.Build();
		Game.Crash();
		ui.MakeScreenShot();
		Assert.False(ui.DiePanel.activeSelf || ui.ScreenShotButton.activeSelf);
		// Taking the screenshot logs one analytics event, freezes time and blurs the view behind
		// the panel.
		Assert.Equal(1, Count("Screenshots | Race | 1"));
		Assert.True(ui.ScreenshotPanel.activeSelf && ui.ScreenshotPanel.GetComponent<Animator>().GetBool("Visible") && Blur != null);
		Assert.Equal(1920, ui.ScreenshotImage.sprite.texture.width);
		Assert.Equal(225, ui.ScreenshotImage.GetComponent<UIHightDependence>().InitialRect.height);
		Assert.Equal(0, Time.timeScale);
		ui.SaveToGalleryButtonClick();
		Assert.Equal(1, Count("SaveImageToGalalry 1920x1080"));
		Assert.Equal(1, Count("AndroidMessage Success"));
		// Going back hides the panel, removes the blur, quick-restarts the rider and resumes time.
		ui.ScreenshotBackPanelClick();
		Assert.False(ui.ScreenshotPanel.GetComponent<Animator>().GetBool("Visible"));
		Assert.True(Blur == null && !Game.IsDead && Game.WasQuickRestart);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HelmetButtonShowsOnceSpendsAHelmetAndHidesOnce() {
		GameUIController ui = RaceScreen.Build("PlayerData.Helmets=2");
		// The second show and the second hide add no extra animation line. The label shows the
		// helmet count, and spending one takes 2 to 1.
		ui.ShowHelmetButton();
		ui.ShowHelmetButton();
		Assert.True(ui.HelmetButton.gameObject.activeSelf);
		Assert.Equal("2", ui.HelmetButton.GetComponent<Text>().text);
		Assert.Equal(1, Count("PlayAnimation Helmet Helmet 1"));
		ui.UseHelmetClick();
		Assert.Equal(1, Player.Helmets);
		ui.HideHelmetButton();
		ui.HideHelmetButton();
		Assert.Equal(1, Count("PlayAnimation Helmet Helmet -1"));
	}

	[Fact]
	public void NoHelmetButtonInDailyOrTutorialRunsAndNoHelmetSpentWhenNoneIsHeld() {
		// Each mode gets a freshly built screen. No helmets are held, so clicking use leaves the
		// count at zero.
		foreach(string mode in new[] { "IsDailyMode", "IsTutorialMode" }) {
			GameUIController ui = RaceScreen.Build("GamePlayController." + mode + "=true");
			ui.ShowHelmetButton();
			Assert.False(ui.HelmetButton.gameObject.activeSelf);
			ui.UseHelmetClick();
			Assert.Equal(0, Player.Helmets);
		}
	}

	[Fact]
	public void FinishRaceShowsTheWinScreenAndStopsDeathScreenshots() {
		GameUIController ui = RaceScreen.Build("GamePlayController.Stats.EarnedCash=150", "PlayerData.Coins=40");
		ui.Pause();
		// Finishing while paused sets time back to 1. The Money event logs the coin balance of 40.
		ui.FinishRace();
		Assert.Equal(1, Time.timeScale);
		Assert.True(!ui.Go.activeSelf && Blur != null && ui.MenuFader.gameObject.activeSelf && ui.WinScreen.activeSelf);
		Assert.Equal("150", ui.WinScreen.GetComponent<Text>().text);
		Assert.Equal(1, Count("Money | State | 40"));
		// Once the race is finished, a death screenshot no longer opens the panel.
		Game.Crash();
		ui.MakeScreenShot();
		Assert.False(ui.ScreenshotPanel.activeSelf);
	}

	[Fact]
	public void FinishRaceShowsTheDailyOrTheMultiplayerWinScreen() {
		GameUIController ui = RaceScreen.Build("GamePlayController.IsDailyMode=true");
		ui.FinishRace();
		Assert.True(ui.DailyWinScreen.activeSelf && !ui.WinScreen.activeSelf);
		// A daily finish raises the daily challenge progress to 1.
		Assert.Equal(1, Player.DailyChallengeProgress);
		ui = RaceScreen.Build("GamePlayController.IsNetworkRace=true", "GamePlayController.Stats.EarnedCash=70");
		ui.FinishRace();
		Assert.True(ui.MultiplayerWinScreen.activeSelf && !ui.WinScreen.activeSelf);
		Assert.Equal("70", ui.MultiplayerWinScreen.GetComponent<Text>().text);
	}

	[Fact]
	public void AdRewardAddsTheEarnedCashTimesTheMultiplierHalfASecondLater() {
		GameUIController ui = RaceScreen.Build("GamePlayController.Stats.EarnedCash=150", "Adunion4Unity.gameReward=2");
		ui.FinishRace();
		// The reward fires at 0.5 seconds, not at 0.4. A multiplier of 2 on 150 earned cash gives
		// 300 coins.
		ui.AdsButtonClick();
		World.Advance(0.4f);
		Assert.Equal(0, Count("ShowVideoAd"));
		World.Advance(0.1f);
		// The multiplier is static, so it is restored before the assertions run.
		Adunion4Unity.gameReward = 1;
		// The number logged with the video changes with the multiplier: it is 21 here, against 20
		// for the default of 1.
		Assert.Equal(1, Count("ShowVideoAd 21"));
		Assert.Equal(300, Player.Coins);
		Assert.False(Singletone<NewWinScreen>.Instance.Advertising.activeSelf || Singletone<NewWinScreen>.Instance.AdvertisingLabel.activeSelf);
		Assert.Equal(1, Count("Toast Congratulation ! Get extra reward:300"));
	}

	[Fact]
	public void AdVideoFollowsTheMultiplierAndTheRaceMode() {
		RaceScreen.Build().AdsButtonClick();
		World.Advance(0.5f);
		Assert.Equal(1, Count("ShowVideoAd 20"));
		RaceScreen.Build("GamePlayController.IsDailyMode=true").AdsButtonClick();
		World.Advance(0.5f);
		// The log still holds the earlier "ShowVideoAd 20", so a total of one means the daily run
		// showed no video.
		Assert.Equal(1, Count("ShowVideoAd"));
		RaceScreen.Build("GamePlayController.IsNetworkRace=true").AdsButtonClick();
		World.Advance(0.5f);
		// In a network race, the button raises the player's multiplayer efforts instead.
		Assert.Equal(1, Player.CurrentMultiplayerEfforts);
	}

	[Fact]
	public void EveryWinScreenSharePressSharesOnceThroughItsNetwork() {
		GameUIController ui = RaceScreen.Build();
		ui.FinishRace();
		// Facebook is pressed once in each half-second window and both presses go through. Every
		// other network is pressed once.
		ui.ShareFacebookWinScreenButtonClick();
		ui.ShareTwitterWinScreenButtonClick();
		World.Advance(0.5f);
		ui.ShareGooglePlusWinScreenButtonClick();
		ui.ShareInstagramWinScreenButtonClick();
		ui.ShareFacebookWinScreenButtonClick();
		World.Advance(0.5f);
		Assert.Equal(2, Count("FacebookShare"));
		Assert.Equal(2, Count("FACEBOOK SHARE"));
		// The Google Plus share is matched by a fragment of its logged text.
		foreach(string share in new[] { "TwitterShare", "TWITTER SHARE", "InstagramShare", "INSTAGRAM SHARE", "apps.plus", "GOOGLEPLUS SHARE" }) {
			Assert.Equal(1, Count(share));
		}
	}

	[Fact]
	public void LeavingLoadsTheMapOrTheGarage() {
		GameUIController ui = RaceScreen.Build();
		ui.Pause();
		ui.GoMainMenu();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Map", Application.loadedLevelName);
		// GoSofa loads the Garage without setting the return flag, which is why two Garage loads
		// are logged.
		ui.GoSofa();
		Assert.False(Player.UserReturnedToChooseBike);
		ui.GoGarage();
		Assert.True(Player.UserReturnedToChooseBike);
		Assert.Equal(2, Count("LoadLevel Garage"));
		// Leaving a network race flags the return to multiplayer and logs a quit of the
		// multiplayer controller.
		RaceScreen.Build("GamePlayController.IsNetworkRace=true").GoMainMenu();
		Assert.True(Player.UserReturnedToMultiplayer);
		Assert.Equal(1, Count("MultiplayerController Quit"));
	}

	[Fact]
	public void WatchReplayAsksToAllowRecordingThenSharesTheVideo() {
		GameUIController ui = RaceScreen.Build();
		ui.WatchReplay();
		// Button 0 declines the recording warning, and button 1 allows it and closes the pop-up.
		Assert.Equal(PopUp.everyplay_warning, Popups.Current.Type);
		Popups.Click(0);
		Assert.False(Player.RePlayState);
		ui.WatchReplay();
		Popups.Click(1);
		Assert.True(Player.RePlayState);
		Assert.Null(Popups.Current);
		// Once recording is allowed, WatchReplay shares the video directly, with no pop-up.
		ui.WatchReplay();
		Assert.Equal(1, Count("ShareNewVideo"));
	}

	[Fact]
	public void GiveUpPopUpLeavesOrResumes() {
		GameUIController ui = RaceScreen.Build("GamePlayController.IsNetworkRace=true");
		// Both button 0 and a -1 answer resume the race. Only button 1 gives up and returns to
		// multiplayer.
		foreach(int answer in new[] { 0, -1 }) {
			ui.Pause();
			ui.NetworkGiveUpPopUp();
			Popups.Click(answer);
			Assert.True(ui.Go.activeSelf && !ui.IsPaused);
			Assert.Equal(1, Time.timeScale);
		}
		Assert.False(Player.UserReturnedToMultiplayer);
		ui.NetworkGiveUpPopUp();
		Popups.Click(1);
		Assert.True(Player.UserReturnedToMultiplayer);
	}
}
