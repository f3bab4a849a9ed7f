// Stand-ins for the ad SDKs (Adunion4Unity, AdVedioCallBack and the ST_AdMediationController wrapper),
// the analytics wrapper ST_AnalyticManager and the social-action tracker WS_SocialAction.
// They print what the service would do; a video is always watched to its end,
// on a later frame of the clock.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Adunion4Unity : SA_Singleton<Adunion4Unity> {
	// The reward multiplier.
	public static int gameReward = 1;

	public void ShowVideoAd(string placementId) {
		Debug.Log("Adunion4Unity ShowVideoAd " + placementId);
		Invoke("VideoEnded", 0);
	}

	private void VideoEnded() {
		AdVedioCallBack.Instance.Callback();
	}

	public void Toast(string text) {
		Debug.Log("Adunion4Unity Toast " + text);
	}
}

public class AdVedioCallBack {
	public static AdVedioCallBack Instance = new AdVedioCallBack();
	internal Action Callback = delegate {};

	public void SetCallback(Action callback) {
		Callback = callback;
	}
}

public class ST_AdMediationController : SA_Singleton<ST_AdMediationController> {
	public static event Action AdClosed = delegate {};
	private AdRewardTemplate Reward;

	// The video is watched to its end on a later frame.
	public void StartVideoAd(AdRewardTemplate reward, string placement) {
		Debug.Log("ST_AdMediationController StartVideoAd " + placement);
		Reward = reward;
		Invoke("VideoClosed", 0);
	}

	private void VideoClosed() {
		Reward.Give();
		AdClosed();
	}
}

public static class ST_AnalyticManager {
	public static void SendEvent(string category, string action, string label) {
		Debug.Log("ST_AnalyticManager " + category + " | " + action + " | " + label);
	}
	public static void SendEvent(EventName name, Dictionary<string, object> values) {
		Debug.Log("ST_AnalyticManager " + name + " " + string.Join(", ", values.Select(v => v.Key + "=" + v.Value)));
	}
}

public enum WS_SocialType {
	FACEBOOK,
	TWITTER,
	INSTAGRAM,
	GOOGLEPLUS
}

public enum WS_SocialActionAction {
	SHARE
}

public class WS_SocialAction {
	private WS_SocialType Type;
	private WS_SocialActionAction Action;

	public WS_SocialAction(WS_SocialType type, WS_SocialActionAction action) {
		Type = type;
		Action = action;
	}

	public void Send() {
		Debug.Log("WS_SocialAction " + Type + " " + Action);
	}
}
