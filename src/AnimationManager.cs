using UnityEngine;

public class AnimationManager : Singletone<AnimationManager> {
	public void PlayAnimationForwardAnyway(GameObject obj, string clip = null) {
		Play(obj, clip, 1);
	}

	public void PlayAnimationBackwardAnyway(GameObject obj) {
		Play(obj, null, -1);
	}

	// Plays from the start even when the clip is already playing.
	private void Play(GameObject obj, string clip, float speed) {
		Animation anim = obj.GetComponent<Animation>();
		anim.speed = speed;
		anim.Play(clip ?? anim.clip);
		Debug.Log("+++ PlayAnimation " + obj.name + " " + anim.playing + " " + speed);
	}
}
