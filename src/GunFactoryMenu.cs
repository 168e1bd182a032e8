/*
 * Singleton navigator for the gun factory's three tabs. Each GoTo method turns every tab toggle
 * off, turns on the matching one and moves the positioner to that menu's start index. The now flag
 * is passed through. The weapons tab also swaps between the weapon list and the equip detail view.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunFactoryMenu : MonoBehaviour
{
	public MenuMultiPositioner Positioner;
	public MenuPositionedElement UpgradesMenu;
	public MenuPositionedElement WeaponsMenu;
	public MenuPositionedElement ShopMenu;

	public MenuSimplePositioner WeaponsMenuSwap;
	public MenuSimplePositioner EquipWeaponMenuSwap;

	public static GunFactoryMenu Instance { get;  private set; }

	public Toggle UpgradesToggle;
	public Toggle WeaponsToggle;
	public Toggle ShopToggle;

	private void Awake()
	{
		Instance = this;
	}

	private void TurnOffToggles()
	{
		UpgradesToggle.isOn = false;
		WeaponsToggle.isOn = false;
		ShopToggle.isOn = false;
	}

	public void GoToUpgradesMenu(bool now)
	{
		TurnOffToggles();
		UpgradesToggle.isOn = true;
		Positioner.GoToPosition(UpgradesMenu.StartIndex, now);
	}

	public void GoToWeaponsMenu(bool now)
	{
		TurnOffToggles();
		WeaponsMenuSwap.Show();
		EquipWeaponMenuSwap.Hide();
		WeaponsToggle.isOn = true;
		Positioner.GoToPosition(WeaponsMenu.StartIndex, now);
	}

	/// <summary>
	/// Stays on the current position and leaves every tab toggle off; only the list and the equip
	/// view swap. GoToWeaponsMenu reverses this.
	/// </summary>
	public void GoToEquipWeaponMenu()
	{
		TurnOffToggles();
		WeaponsMenuSwap.Hide();
		EquipWeaponMenuSwap.Show();
	}

	public void GoToShopMenu(bool now)
	{
		TurnOffToggles();
		ShopToggle.isOn = true;
		Positioner.GoToPosition(ShopMenu.StartIndex, now);
	}


}
