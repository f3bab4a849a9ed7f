/*
 * FadeIn and FadeOut set the object active and inactive at once.
 */
using UnityEngine;

public class AlphaFader : MonoBehaviour {
	public void FadeIn() {
		gameObject.SetActive(true);
	}

	public void FadeOut() {
		gameObject.SetActive(false);
	}
}
