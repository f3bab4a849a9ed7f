using UnityEngine;

// The game's side of the multiplayer server; the server is not part of this project.
public class MultiplayerController {
	public void Quit() {
		Debug.Log("+++ MultiplayerController Quit");
		SA_Singleton<LevelLoader>.instance.LoadLevel(Scene.Map);
	}

	public void FillUpWinScreen(MultiplayerWinScreen winScreen) {
		winScreen.GetComponent<UnityEngine.UI.Text>().text = Singletone<GamePlayController>.Instance.Stats.EarnedCash.ToString();
	}
}
