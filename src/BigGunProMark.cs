/*
 * Awards the mark when at least two big-gun crates were collected.
 */
using Assets.Props.Player;
using UnityEngine;

public class BigGunProMark : Mark {
	public override bool Obtained()
	{
		return Stats.Instance.GetBigGunCratesCollected() >= 2;
	}
}
