/*
 * UpdateCount writes the helmet count into a Text on its object.
 */
using UnityEngine;

public class HelmentCountDsiplay : MonoBehaviour {
	public void UpdateCount() {
		GetComponent<UnityEngine.UI.Text>().text = Singletone<PlayerData>.Instance.Helmets.ToString();
	}
}
