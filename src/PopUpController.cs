/*
 * Keeps the open popup and the callback for its buttons; a newer ShowPopUp replaces both, and
 * Click passes the pressed index to the latest callback.
 */
using System;
using UnityEngine;

public class PopUpController : Singletone<PopUpController> {
	public PopUpTemplate Current;
	private Action<int> Callback;

	public void ShowPopUp(PopUp popUp, Action<int> callback) {
		ShowPopUp(SA_Singleton<PopUpConfig>.instance.GetPopUpTemplate(popUp), callback);
	}

	public void ShowPopUp(PopUpTemplate template, Action<int> callback) {
		Current = template;
		Callback = callback;
		string buttons = string.Empty;
		foreach(PopUpButton button in template.Buttons) {
			buttons += " [" + button.Text + " " + button.AdditiveText + "]";
		}
		Debug.Log("+++ ShowPopUp " + template.Type + buttons);
	}

	public void DismissPopUp() {
		Debug.Log("+++ DismissPopUp");
		Current = null;
	}

	// A click on the popup: the pressed button's index in Buttons, or -1 outside them.
	public void Click(int button) {
		// Dismissing before the callback lets the callback open another popup that then stays
		// open.
		if(Current.CloseByAnyClick) {
			DismissPopUp();
		}
		Callback(button);
	}
}
