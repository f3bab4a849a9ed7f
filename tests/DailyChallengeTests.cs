/*
 * Checks the daily-challenge flow on a built race screen: respawns spend efforts, running out
 * pauses on the no_efforts_left popup, and its buttons exit, watch an ad or pay coins. Further
 * tests cover the store reopening the popup, a destroyed screen ignoring events, and the
 * unlocked-block popup.
 */
using UnityEngine;
using Xunit;

public partial class RaceScreenTests {
	static StoreUIController Store { get { return Singletone<StoreUIController>.Instance; } }

	// A daily run whose respawn spends its last effort.
	static GameUIController OutOfEfforts(string coins = "0") {
		GameUIController ui = RaceScreen.Build("GamePlayController.IsDailyMode=true", "PlayerData.DailyEfforts=1", "PlayerData.Coins=" + coins);
		Game.Crash();
		Game.RestartLevel();
		return ui;
	}

	[Fact]
	public void DailyRunShowsTheEffortsAndEachRespawnSpendsOne() {
		GameUIController ui = RaceScreen.Build("GamePlayController.IsDailyMode=true");
		Assert.False(ui.NormalReset.activeSelf || ui.TimerPanel.activeSelf);
		Assert.True(ui.EffortsIndicator.activeSelf && ui.InGameEffortsIndicator.activeSelf);
		Assert.Equal("4", ui.EffortsText.text);
		Game.Crash();
		Game.RestartLevel();
		Assert.Equal("3", ui.EffortsText.text);
		Assert.Equal("3", ui.InGameEffortsText.text);
		// A second Build clears the world, so new controllers and player data are made.
		ui = RaceScreen.Build("GamePlayController.IsNetworkRace=true", "PlayerData.CurrentMultiplayerEfforts=5");
		Assert.Equal("5", ui.MultiplayerEffortsText.text);
	}

	[Fact]
	public void OutOfEffortsStartsOverAndShowsThePriceOnTheCoinsButton() {
		OutOfEfforts();
		Assert.Equal(1, Count("RemainProgress"));
		Assert.Equal(1, Player.DailyChallengeCurrentProgressCounter);
		Assert.Equal(PopUp.no_efforts_left, Popups.Current.Type);
		Assert.False(Popups.Current.CloseByAnyClick);
		Assert.Equal("", Popups.Current.Buttons[0].AdditiveText);
		// Progress 0 picks the first refill template, 0 % 3 = 0, priced at 100 coins.
		Assert.Equal("100", Popups.Current.Buttons[1].AdditiveText);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void NoEffortsPopUpExitsWatchesAnAdOrPaysCoins() {
		OutOfEfforts();
		// -1 is a tap outside the buttons.
		Popups.Click(-1);
		Assert.Null(Popups.Current);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.Equal(1, Count("DailyChallenge 0 | Restart 1 | Exit"));
		Assert.Equal(1, Count("DailyChalangeRestore Number=0, Type=Exit"));
		OutOfEfforts();
		Popups.Click(0);
		Assert.Equal(0, Time.timeScale);
		// Advance(0) runs the ad stub's Invoke, which falls due at the current time.
		World.Advance(0);
		Assert.True(Popups.Current == null && Time.timeScale == 1 && Player.DailyEfforts == 1);
		Assert.Equal("DailyTrack", Application.loadedLevelName);
		Assert.Equal(1, Count("Type=Advertise"));
		OutOfEfforts("120");
		Popups.Click(1);
		// 120 coins less the 100 price leaves 20, and the efforts refill to MAX_EFFORTS, 4.
		Assert.True(Player.Coins == 20 && Player.DailyEfforts == 4 && Time.timeScale == 1);
		Assert.Equal(2, Count("LoadLevel DailyTrack"));
		Assert.Equal(1, Count("Type=Coins"));
	}

	[Fact]
	public void TooFewCoinsOpenTheStoreAndEachCloseShowsThePopUpAgainOnce() {
		// 99 is one coin short of the 100 price, so the coins stay and the store opens instead.
		OutOfEfforts("99");
		Popups.Click(1);
		Assert.Equal(99, Player.Coins);
		Assert.True(Popups.Current == null && Store.gameObject.activeSelf);
		Store.Hide();
		Assert.Equal(PopUp.no_efforts_left, Popups.Current.Type);
		Popups.Click(1);
		Store.Hide();
		Store.Hide();
		// The first show, then one per Hide after a click: the extra Hide adds none.
		Assert.Equal(3, Count("ShowPopUp no_efforts_left"));
	}

	[Fact]
	public void ADestroyedScreenNoLongerAnswersTheAdTheStoreOrAnUnlock() {
		GameUIController ui = OutOfEfforts();
		Popups.Click(0);
		Popups.Click(1);
		Object.Destroy(ui.gameObject);
		World.Advance(0);
		Store.Hide();
		Singletone<UnlockController>.Instance.UnlockBlock(1);
		Assert.Equal(0, Count("LoadLevel DailyTrack"));
		Assert.Equal(1, Count("ShowPopUp"));
	}

	[Fact]
	public void UnlockedBlockPopUpLoadsTheBlocksFirstTrackOnATap() {
		RaceScreen.Build();
		Singletone<UnlockController>.Instance.UnlockBlock(2);
		Assert.Equal(PopUp.next_block_unlocked, Popups.Current.Type);
		Popups.Click(0);
		Assert.Equal("Race", Application.loadedLevelName);
		Singletone<UnlockController>.Instance.UnlockBlock(2);
		// The popup has no buttons, so only the tap outside them, -1, loads block 2's first track,
		// Track2.
		Popups.Click(-1);
		Assert.Equal("Track2", Application.loadedLevelName);
	}
}
