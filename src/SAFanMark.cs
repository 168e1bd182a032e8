/*
 * Awards the mark when the ship has a special ability with every round used; a MaxRounds above
 * zero is required, so an ability with no capacity does not count.
 */
using UnityEngine;
using Assets.Props.Player;

public class SAFanMark : Mark
{
	public override bool Obtained()
	{
		if(Assets.Props.Player.SpaceShip.Instance.CurrentSpecialAbility == null)
			return false;

		return Assets.Props.Player.SpaceShip.Instance.CurrentSpecialAbility.Rounds == 0 && 
			   Assets.Props.Player.SpaceShip.Instance.CurrentSpecialAbility.MaxRounds > 0;
	}
}
