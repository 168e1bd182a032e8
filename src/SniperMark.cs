/*
 * Awards the mark when the best shot streak is at least ShotsNeeded and below ShotsForNextLevel.
 */
using Assets.Props.Player;
using UnityEngine;

public class SniperMark : Mark
{
	public int ShotsNeeded;
	public int ShotsForNextLevel;

	public override bool Obtained()
	{
		int streak = Stats.Instance.GetMaxStreak();

		return streak >= ShotsNeeded && streak < ShotsForNextLevel;
	}
}
