/*
 * Awards the mark when the ship has a big gun with every round used; a MaxRounds above zero is
 * required, so a gun with no capacity does not count.
 */
using UnityEngine;
using Assets.Props.Player;

public class BigGunFanMark : Mark
{
	public override bool Obtained()
	{
		if(Assets.Props.Player.SpaceShip.Instance.CurrentBigGun == null)
			return false;

		return Assets.Props.Player.SpaceShip.Instance.CurrentBigGun.Rounds == 0 && 
			   Assets.Props.Player.SpaceShip.Instance.CurrentBigGun.MaxRounds > 0;
	}
}
