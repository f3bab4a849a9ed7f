/*
 * Init logs and sets the counter's object active.
 */
using UnityEngine;

public class FPSCounter : Singletone<FPSCounter> {
	public void Init() {
		Debug.Log("+++ FPSCounter Init");
		gameObject.SetActive(true);
	}
}
