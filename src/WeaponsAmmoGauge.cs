/*
 * Each frame, mirrors the ship's big gun and special ability ammo as fill amounts, set to 0 when
 * the weapon is absent. It sets the ammo-type toggle from the ship's connection state. The gauge
 * panel and toggle are shown only while the ship has either weapon.
 */
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class WeaponsAmmoGauge : MonoBehaviour 
{
	public RectTransform GaugePanel;
	public Image BigGunAmmoFill;
	public Image SpecialAbilityAmmoFill;
	public Toggle AmmoTypeImage;

	private void Update () 
	{
		if (SpaceShip.Instance.CurrentBigGun != null)
		{
			// The fill is rounds over max rounds; for example, 3 of 12 gives 0.25.
			BigGunAmmoFill.fillAmount = (float)SpaceShip.Instance.CurrentBigGun.Rounds / SpaceShip.Instance.CurrentBigGun.MaxRounds;
		}
		else
		{
			BigGunAmmoFill.fillAmount = 0;
		}

		if (SpaceShip.Instance.CurrentSpecialAbility != null)
		{
			SpecialAbilityAmmoFill.fillAmount = (float)SpaceShip.Instance.CurrentSpecialAbility.Rounds / SpaceShip.Instance.CurrentSpecialAbility.MaxRounds;
		}
		else
		{
			SpecialAbilityAmmoFill.fillAmount = 0;
		}

		AmmoTypeImage.isOn = SpaceShip.Instance.IsConnected;
		GaugePanel.gameObject.SetActive(SpaceShip.Instance.CurrentBigGun != null || SpaceShip.Instance.CurrentSpecialAbility != null);
		AmmoTypeImage.gameObject.SetActive(SpaceShip.Instance.CurrentBigGun != null || SpaceShip.Instance.CurrentSpecialAbility != null);
	}
}
