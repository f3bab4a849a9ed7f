/*
 * Show and Hide switch the store's object active; Hide then raises the static ActionStoreHide
 * event.
 */
using UnityEngine;

public class StoreUIController : Singletone<StoreUIController> {
	public static event System.Action ActionStoreHide = delegate {};

	public void Show() {
		Debug.Log("+++ Store Show");
		gameObject.SetActive(true);
	}

	public void Hide() {
		Debug.Log("+++ Store Hide");
		gameObject.SetActive(false);
		ActionStoreHide();
	}
}
