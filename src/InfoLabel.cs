/*
 * Wraps the text in white rich-text color tags on its Text.
 */
using UnityEngine;

public class InfoLabel : MonoBehaviour {
	public void ShowLabelWhite(string text) {
		GetComponent<UnityEngine.UI.Text>().text = "<color=white>" + text + "</color>";
	}
}
