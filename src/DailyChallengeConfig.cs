/*
 * Gives the coin price to restore the daily challenge's efforts, cycling three templates by
 * DailyChallengeProgress: progress 4 gives 4 % 3 = 1, so 150 coins.
 */
using UnityEngine;

public class DailyChallengeTemplate {
	public int CoinsToRestore;
}

public class DailyChallengeConfig : NonMonoSingleton<DailyChallengeConfig> {
	private DailyChallengeTemplate[] Templates = {
		new DailyChallengeTemplate { CoinsToRestore = 100 },
		new DailyChallengeTemplate { CoinsToRestore = 150 },
		new DailyChallengeTemplate { CoinsToRestore = 200 }
	};

	public DailyChallengeTemplate GetCurrentDailyChallengeTpl {
		get { return Templates[Singletone<PlayerData>.Instance.DailyChallengeProgress % Templates.Length]; }
	}
}
