/*
 * Awards the mark when the wall took no damage and the damage count is at least MinDamageAmount
 * and below MinDamageAmountNextLevel.
 */
using Assets.Props.Player;
using UnityEngine;

public class ProtectorMark : Mark
{
	public int MinDamageAmount;
	public int MinDamageAmountNextLevel;

	public override bool Obtained()
	{
		int damageCount = Stats.Instance.GetDamageCount();

		return Stats.Instance.GetWallDamage() == 0 && damageCount >= MinDamageAmount && damageCount < MinDamageAmountNextLevel;
	}
}
