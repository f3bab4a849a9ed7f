/*
 * Holds the race's state and mode flags. Crash sets IsDead and raises OnDieAction; RestartLevel
 * clears the state, sets time back to normal speed and raises OnRestartAction; RestartLevelGlobal
 * reloads the loaded scene by name. Stats carries the cash the win screens show.
 */
using UnityEngine;

public class Stats {
	public int EarnedCash;
}

public class GamePlayController : Singletone<GamePlayController> {
	/// <summary>
	/// Both events start with an empty delegate, so raising them needs no null check.
	/// </summary>
	public event System.Action OnDieAction = delegate {};
	public event System.Action OnRestartAction = delegate {};

	public bool IsDead;
	public bool IsRaceStarted;
	public bool WasQuickRestart;

	// The race's mode, set by the loaded track before Awake.
	public bool IsSingleRace = true;
	public bool IsNetworkRace;
	public bool IsDailyMode;
	public bool IsTutorialMode;

	public Stats Stats = new Stats();
	public MultiplayerController MultiplayerController = new MultiplayerController();

	// The crash the bike's physics reports.
	public void Crash() {
		Debug.Log("+++ Crash");
		IsDead = true;
		OnDieAction();
	}

	public void RestartLevel() {
		IsDead = false;
		IsRaceStarted = false;
		WasQuickRestart = false;
		TimeManager.SetTimeScale(1, true);
		OnRestartAction();
	}

	public void RestartLevelGlobal() {
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void SentMoneyStateAnalytic() {
		ST_AnalyticManager.SendEvent("Money", "State", Singletone<PlayerData>.Instance.Coins.ToString());
	}

	public void OnUseHelmet() {
		if(Singletone<PlayerData>.Instance.Helmets > 0) {
			Singletone<PlayerData>.Instance.Helmets -= 1;
		}
	}
}
