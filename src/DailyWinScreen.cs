using UnityEngine;

public class DailyWinScreen : MonoBehaviour {
	// Today's challenge is done: the next one comes up.
	public void BeginAction() {
		Debug.Log("+++ DailyWinScreen BeginAction");
		Singletone<PlayerData>.Instance.DailyChallengeProgress += 1;
	}
}
