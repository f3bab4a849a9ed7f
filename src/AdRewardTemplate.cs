/*
 * A reward for a watched video ad: Give adds Count to the daily efforts for challenge_efforts and
 * to the multiplayer efforts otherwise.
 */
using UnityEngine;

public enum AdRewardType {
	multiplayer_efforts,
	challenge_efforts
}

public class AdRewardTemplate {
	public AdRewardType Type;
	public int Count;

	public AdRewardTemplate(AdRewardType type, int count) {
		Type = type;
		Count = count;
	}

	// Grants the reward of a watched video.
	public void Give() {
		if(Type == AdRewardType.challenge_efforts) {
			Singletone<PlayerData>.Instance.DailyEfforts += Count;
		} else {
			Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts += Count;
		}
	}
}
