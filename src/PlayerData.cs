/*
 * Player state as one scene component found or made through Singletone; DailyEfforts starts at
 * MAX_EFFORTS, 4, and the other counters at zero.
 */
using UnityEngine;

public enum ControlType {
	buttons,
	gyro
}

public class PlayerData : Singletone<PlayerData> {
	public ControlType ControlType;
	public bool UserReturnedToMultiplayer;
	public bool UserReturnedToChooseBike;
	public int SessionCounter;
	public bool RePlayState;
	public int DailyChallengeProgress;
	public int DailyChallengeCurrentProgressCounter;
	public int CurrentMultiplayerEfforts;
	public int Coins;
	public int Helmets;
	public int DailyEfforts = DailyChallengeController.MAX_EFFORTS;
}
