/*
 * Awards the mark when Stats counts ten or more tilts.
 */
using Assets.Props.Player;
using UnityEngine;

public class MingyMark : Mark {
	public override bool Obtained()
	{
		return Stats.Instance.GetTiltsCount() >= 10;
	}
}
