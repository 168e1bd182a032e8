/*
 * Awards the mark when Stats counts three or more MASSACRE in-game bonuses.
 */
using Assets.Props.Player;
using UnityEngine;

public class SerialKillerMark : Mark
{
	public override bool Obtained()
	{
		int massacres = Stats.Instance.GetInGameBonusCount("MASSACRE");
		return massacres >= 3;
	}
}
