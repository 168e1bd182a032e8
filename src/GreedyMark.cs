/*
 * Awards the mark when the ammo collected is at least NbAmmoNeeded and below NbAmmoForNextLevel,
 * so only one level of the mark matches.
 */
using Assets.Props.Player;
using UnityEngine;

public class GreedyMark : Mark
{
	public int NbAmmoNeeded;
	public int NbAmmoForNextLevel;

	public override bool Obtained()
	{
		return Stats.Instance.GetAmmoCollected() >= NbAmmoNeeded && Stats.Instance.GetAmmoCollected() < NbAmmoForNextLevel;
	}
}
