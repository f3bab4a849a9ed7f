using UnityEngine;

public enum ST_MoneyRewardType {
	AdvertisingReward
}

public class MoneyController : Singletone<MoneyController> {
	public void AddMoney(int amount, ST_MoneyRewardType type) {
		Debug.Log("+++ AddMoney " + amount + " " + type);
		Singletone<PlayerData>.Instance.Coins += amount;
	}

	// Pays the refill from the coins held; with too few, opens the store instead.
	public bool PurchaseDailyChalangeRefil(DailyChallengeTemplate template) {
		if(Singletone<PlayerData>.Instance.Coins < template.CoinsToRestore) {
			Singletone<StoreUIController>.Instance.Show();
			return false;
		}
		Singletone<PlayerData>.Instance.Coins -= template.CoinsToRestore;
		return true;
	}
}
