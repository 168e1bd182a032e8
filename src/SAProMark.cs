/*
 * Awards the mark when at least two special-ability crates were collected.
 */
using Assets.Props.Player;
using UnityEngine;

public class SAProMark : Mark {
	public override bool Obtained()
	{
		return Stats.Instance.GetSpecialAbilityCratesCollected() >= 2;
	}
}
