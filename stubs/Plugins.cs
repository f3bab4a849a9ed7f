// Stand-ins for the Unity plug-ins the race screen calls: SA_Singleton, UM_Camera, UM_ShareUtility,
// AndroidMessage and AndroidSocialGate (mobile native plug-ins), GoogleAnalyticsSettings, ESoundManager,
// the BlurEffect image effect and ST_ReplayController (the replay-recording SDK's wrapper).
// They print what the plug-in would do.
using UnityEngine;

public class SA_Singleton<T> : Singletone<T> where T : MonoBehaviour {
	public static T instance { get { return Instance; } }
}

public class UM_Camera : SA_Singleton<UM_Camera> {
	public void SaveImageToGalalry(Texture2D image) {
		Debug.Log("UM_Camera SaveImageToGalalry " + image.width + "x" + image.height);
	}
}

public static class UM_ShareUtility {
	public static void FacebookShare(string text, Texture2D image) {
		Debug.Log("UM_ShareUtility FacebookShare " + text);
	}
	public static void TwitterShare(string text, Texture2D image) {
		Debug.Log("UM_ShareUtility TwitterShare " + text);
	}
	public static void InstagramShare(Texture2D image) {
		Debug.Log("UM_ShareUtility InstagramShare");
	}
}

public static class AndroidMessage {
	public static void Create(string title, string message) {
		Debug.Log("AndroidMessage " + title + ": " + message);
	}
}

public static class AndroidSocialGate {
	public static void StartShareIntent(string title, string text, Texture2D image, string package) {
		Debug.Log("AndroidSocialGate StartShareIntent " + title + " " + package);
	}
}

public class GoogleAnalyticsSettings {
	public static GoogleAnalyticsSettings Instance = new GoogleAnalyticsSettings();
	public bool IsTestingModeEnabled;
}

public static class ESoundManager {
	public static void PlaySound(string path) {
		Debug.Log("ESoundManager PlaySound " + path);
	}
}

public class BlurEffect : MonoBehaviour {
	public Shader blurShader;
}

public class ST_ReplayController : Singletone<ST_ReplayController> {
	public bool IsRecording = true;

	public void PauseRecording() {
		IsRecording = false;
	}
	public void ResumeRecording() {
		IsRecording = true;
	}
	public void ShareNewVideo() {
		Debug.Log("ST_ReplayController ShareNewVideo");
	}
}
