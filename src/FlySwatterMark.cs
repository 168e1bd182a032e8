/*
 * Awards the mark when every counted kill is a Moskito or a Moskitor; the check for more than zero
 * keeps a game with no kills from matching.
 */
using Assets.Props.Player;
using UnityEngine;

public class FlySwatterMark : Mark
{
	public override bool Obtained()
	{
		int totalMosquitoKills = Stats.Instance.GetKillCount(Enemy.EnemiesTypes.Moskito);
		totalMosquitoKills += Stats.Instance.GetKillCount(Enemy.EnemiesTypes.Moskitor);
		int totalKill = Stats.Instance.GetKillCount();

		return totalMosquitoKills == totalKill && totalMosquitoKills > 0;
	}
}
