/*
 * Awards the mark when at least one truck of the chosen BulletType was collected.
 */
using Assets.Props.Player;
using UnityEngine;

public class SpecialBulletMark : Mark
{
	public BulletPool.BulletType BulletType;

	public override bool Obtained()
	{
		int nbTrucks = Stats.Instance.GetTrucksCollectedCount(BulletType);

		return nbTrucks > 0;
	}
}
