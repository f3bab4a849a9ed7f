/*
 * SetActiveUI shows or hides the notification object by its active state.
 */
using UnityEngine;

public class TricksNotificationController : SingletonePrefab<TricksNotificationController> {
	public void SetActiveUI(bool active) {
		gameObject.SetActive(active);
	}
}
