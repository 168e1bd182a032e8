/*
 * Awards the mark when the recycler's ammo equals the spaceship's maximum ammo.
 */
using Assets.Props.Player;
using UnityEngine;

public class AlreadyDoneMark : Mark
{
	public override bool Obtained()
	{
		return Recycler.Instance.Ammo == Assets.Props.Player.SpaceShip.Instance.MaxAmmo;
	}
}
