/*
 * Awards the mark when Stats reports that no bullets were shot.
 */
using Assets.Props.Player;
using UnityEngine;

public class AwayMark : Mark
{
	public override bool Obtained()
	{
		int bulletShot = Stats.Instance.GetBulletShotCount();
		return bulletShot == 0;
	}
}
