/*
 * SetAllValues writes GamePlayController's earned cash into the Text on this object.
 */
using UnityEngine;

public class NewWinScreen : Singletone<NewWinScreen> {
	public GameObject Advertising;
	public GameObject AdvertisingLabel;

	public void SetAllValues() {
		GetComponent<UnityEngine.UI.Text>().text = Singletone<GamePlayController>.Instance.Stats.EarnedCash.ToString();
	}
}
