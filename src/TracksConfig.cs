/// <summary>
/// Track scenes by index: GetTrackTemplate(2) gives the template whose scene is Track2, and an
/// index outside 0 to 3 throws.
/// </summary>
public class TrackTemplate {
	public string SceneName;
}

public class TracksConfig : NonMonoSingleton<TracksConfig> {
	private TrackTemplate[] Tracks = {
		new TrackTemplate { SceneName = "Track0" },
		new TrackTemplate { SceneName = "Track1" },
		new TrackTemplate { SceneName = "Track2" },
		new TrackTemplate { SceneName = "Track3" }
	};

	public TrackTemplate GetTrackTemplate(int index) {
		return Tracks[index];
	}
}
