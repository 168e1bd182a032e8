/*
 * Awards the mark when more than three SpiderMama kills were counted and perfect kills make up at
 * least half of them.
 */
using Assets.Props.Player;
using UnityEngine;

public class ArachnophobeMark : Mark
{
	public override bool Obtained()
	{
		int totalSpiderMama = Stats.Instance.GetKillCount(Enemy.EnemiesTypes.SpiderMama);
		int spiderMamaPerfectKills = Stats.Instance.GetSpiderMamaPerfectCount();

		// Example: 4 kills with 2 perfect passes, since 4 >= 4 and 4 > 3; 3 kills with 3 perfect
		// fails on the count.
		return 2 * spiderMamaPerfectKills >= totalSpiderMama && totalSpiderMama > 3;
	}
}
