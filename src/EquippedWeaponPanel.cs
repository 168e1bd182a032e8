/*
 * Singleton detail and equip panel for one weapon. Show fills in the title, icon, effect animation
 * and equipped state. Equip writes the choice into ABigGun.SelectedBigGun or
 * ASpecialAbility.SelectedSpecialAbility and returns to the weapons list.
 */
using UnityEngine;
using UnityEngine.UI;
using Boomlagoon.JSON;

public class EquippedWeaponPanel : MonoBehaviour
{
	public static EquippedWeaponPanel Instance 	{ 	get;  private set; }

	public Text Title;
	public Color BgColor;
	public Color SaColor;
	public Animator EffectAnimator;
	public Image WeaponIcon;
	public MyToggle EquippedToggleBG;
	public MyToggle EquippedToggleSA;
	public Button EquippedButton;
	public Button EquipButton;
	public Toggle BigGunLineToggle;

	private ABigGun.BigGunType _bigGun;
	private ASpecialAbility.SpecialAbilities _specAb;

	/// <summary>
	/// Anything that is not a big gun is treated as a special ability, including an entry where
	/// both values are NOTHING.
	/// </summary>
	private bool IsBigGun
	{
		get { return !(_bigGun == ABigGun.BigGunType.NOTHING); }
	}

	private void Awake()
	{
		Instance = this;
	}

	public void Show(string title, string effect, string desc, Sprite icon, bool equipped, ABigGun.BigGunType bigGun, ASpecialAbility.SpecialAbilities specAb)
	{
		Title.text = title;
		WeaponIcon.sprite = icon;
		if(bigGun != ABigGun.BigGunType.NOTHING) 
		{
			EffectAnimator.SetTrigger(bigGun.ToString());
			Title.color = BgColor;
		}
		// Checked after the big gun, so if both are set, the special ability trigger also fires
		// and its colour wins.
		if(specAb != ASpecialAbility.SpecialAbilities.NOTHING)
		{
			EffectAnimator.SetTrigger(specAb.ToString());
			Title.color = SaColor;
		}
		_bigGun = bigGun;
		_specAb = specAb;

		// Exactly one of the two equipped marks can be on, chosen by weapon kind.
		EquippedToggleBG.IsOn = equipped && IsBigGun;
		EquippedToggleSA.IsOn = equipped && !IsBigGun;
		EquippedButton.gameObject.SetActive(equipped);
		EquipButton.gameObject.SetActive(!equipped);
		BigGunLineToggle.isOn = IsBigGun;
	}

	/// <summary>
	/// Used by the PC/console path to skip Show and equip straight away.
	/// </summary>
	public void Equip(ABigGun.BigGunType bigGun, ASpecialAbility.SpecialAbilities specAb)
	{
		_bigGun = bigGun;
		_specAb = specAb;
		Equip();
	}

	public void Equip()
	{
		EquippedToggleBG.IsOn = IsBigGun;
		EquippedToggleSA.IsOn = !IsBigGun;

		if(IsBigGun) 
		{
			ABigGun.SelectedBigGun = _bigGun;
		}
		else
		{
			ASpecialAbility.SelectedSpecialAbility = _specAb;
		}
		GunFactoryMenu.Instance.GoToWeaponsMenu(false);
	}
}
