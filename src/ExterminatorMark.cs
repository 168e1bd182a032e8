using Assets.Props.Player;
using UnityEngine;

public class ExterminatorMark : Mark
{
	public override bool Obtained()
	{
		int inGameBonusEc = Stats.Instance.GetInGameBonusCount("EXTERMINATION");
		// Needs at least three EXTERMINATION bonuses.
		return inGameBonusEc >= 3;
	}
}
