using UnityEngine;

public class TrackBlockTemplate {
	// The block's first track, an index into TracksConfig's tracks.
	public int FirstTrackIndex;
}

public class UnlockController : Singletone<UnlockController> {
	public static event System.Action<TrackBlockTemplate> ActionBlockUnlocked = delegate {};

	public void UnlockBlock(int firstTrackIndex) {
		Debug.Log("+++ UnlockBlock " + firstTrackIndex);
		ActionBlockUnlocked(new TrackBlockTemplate { FirstTrackIndex = firstTrackIndex });
	}
}
