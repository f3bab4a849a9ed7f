/*
 * Makes a blank screen-sized texture and hands it to the win or the ordinary screenshot event,
 * chosen by isWin.
 */
using UnityEngine;

public class ScreenShotMaker : Singletone<ScreenShotMaker> {
	public event System.Action<Texture2D> OnScreenshotReady = delegate {};
	public event System.Action<Texture2D> OnWinScreenshotReady = delegate {};

	public void GetScreenshot(bool isWin) {
		Texture2D img = new Texture2D(Screen.width, Screen.height);
		if(isWin) {
			OnWinScreenshotReady(img);
		} else {
			OnScreenshotReady(img);
		}
	}
}
