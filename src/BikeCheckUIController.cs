/*
 * EnableUI shows or hides the object by setting it active.
 */
using UnityEngine;

public class BikeCheckUIController : Singletone<BikeCheckUIController> {
	public void EnableUI(bool enable) {
		gameObject.SetActive(enable);
	}
}
