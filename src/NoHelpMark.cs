/*
 * Awards the mark when at least three generated trucks were not collected, for example 5 generated
 * and 2 collected.
 */
using Assets.Props.Player;
using UnityEngine;

public class NoHelpMark : Mark {
	public override bool Obtained()
	{
		int trucksCount = Stats.Instance.GetTrucksGeneratedCount();
		int trucksCollected = Stats.Instance.GetTrucksCollectedCount();
		return trucksCount - trucksCollected >= 3;
	}
}
