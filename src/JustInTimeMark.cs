/*
 * Awards the mark when the main base ends with health below 10.
 */
using Assets.Props.Player;
using UnityEngine;

public class JustInTimeMark : Mark
{
	public override bool Obtained()
	{
		return MainBase.FinalBaseHealth < 10;
	}
}
