/*
 * Sets Time.timeScale to the given scale, 0 pausing and 1 normal speed.
 */
using UnityEngine;

public static class TimeManager {
	public static void SetTimeScale(float scale, bool force) {
		Time.timeScale = scale;
	}
}
