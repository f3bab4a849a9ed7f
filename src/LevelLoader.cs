/*
 * Loads scenes by name: a Scene value's enum name, the fixed daily track, or a track template's
 * scene name.
 */
using UnityEngine;

public enum Scene {
	Map,
	Garage,
	Race
}

public class LevelLoader : SA_Singleton<LevelLoader> {
	public void LoadLevel(Scene scene) {
		Application.LoadLevel(scene.ToString());
	}

	public void LoadDailyTrack() {
		Application.LoadLevel("DailyTrack");
	}

	public void LoadTrack(TrackTemplate track) {
		Application.LoadLevel(track.SceneName);
	}
}
