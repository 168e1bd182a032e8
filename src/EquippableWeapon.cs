/*
 * A weapon entry in the gun factory list. Its GameObject name is parsed as both a big gun type and
 * a special ability. Each frame the entry marks itself equipped when it matches the current
 * selection. Opening it either equips directly (PC/console) or shows the detail panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boomlagoon.JSON;

public class EquippableWeapon : MonoBehaviour
{
	private MyToggle _equippedToggle;
	private ABigGun.BigGunType _bigGun;
	private ASpecialAbility.SpecialAbilities _specAb;

	public string FullName;
	public string Description;
	public string Effect;
	
	private void Start()
	{
		_equippedToggle = GetComponentInChildren<MyToggle>();
		
		// A name that is not a member of the enum throws, and the catch leaves the field at its
		// default value; normally only one of the two parses succeeds.
		try { _bigGun = (ABigGun.BigGunType) Enum.Parse(typeof(ABigGun.BigGunType), name); }
		catch (Exception) { }

		try { _specAb = (ASpecialAbility.SpecialAbilities) Enum.Parse(typeof(ASpecialAbility.SpecialAbilities), name); }
		catch (Exception) { }
	}

	private void Update()
	{
		// The NOTHING checks keep an entry from showing as equipped just because its unparsed
		// field happens to equal an empty selection.
		_equippedToggle.IsOn = ((_specAb == ASpecialAbility.SelectedSpecialAbility) && (ASpecialAbility.SelectedSpecialAbility != ASpecialAbility.SpecialAbilities.NOTHING)) ||
			((_bigGun == ABigGun.SelectedBigGun) && !(ABigGun.SelectedBigGun == ABigGun.BigGunType.NOTHING));
	}

	public void OpenEquipMenu()
	{
		if (Assets.Props.Init.GameMode.Target == Assets.Props.Init.GameMode.TargetGroups.PCConsole)
		{
			EquippedWeaponPanel.Instance.Equip(_bigGun, _specAb);
		}
		else
		{
			EquippedWeaponPanel.Instance.Show(FullName, Effect, Description, transform.GetChild(0).GetComponent<Image>().sprite, _equippedToggle.IsOn, _bigGun, _specAb);
			GunFactoryMenu.Instance.GoToEquipWeaponMenu();
		}
	}
}
