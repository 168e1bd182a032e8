/*
 * Awards the mark when Stats counts three or more EXTERMINATION in-game bonuses.
 */
using Assets.Props.Player;
using UnityEngine;

public class ExterminatorMark : Mark
{
	public override bool Obtained()
	{
		int exterminations = Stats.Instance.GetInGameBonusCount("EXTERMINATION");
		return exterminations >= 3;
	}
}
