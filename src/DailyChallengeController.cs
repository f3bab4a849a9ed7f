using UnityEngine;

public class DailyChallengeController : Singletone<DailyChallengeController> {
	public const int MAX_EFFORTS = 4;

	public int GetEfforts() {
		return Singletone<PlayerData>.Instance.DailyEfforts;
	}

	public void DecrementEfforts() {
		Singletone<PlayerData>.Instance.DailyEfforts -= 1;
	}

	public void RestoreEfforts() {
		Singletone<PlayerData>.Instance.DailyEfforts = MAX_EFFORTS;
	}

	// The challenge starts over from its first try; the efforts stay as they are.
	public void RemainProgress() {
		Debug.Log("+++ RemainProgress");
	}
}
