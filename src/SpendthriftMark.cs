/*
 * Awards the mark when Stats reports a zero-ammo count above zero.
 */
using Assets.Props.Player;
using UnityEngine;

public class SpendthriftMark : Mark
{
	public override bool Obtained()
	{
		return Stats.Instance.GetZeroAmmo() > 0;
	}
}
