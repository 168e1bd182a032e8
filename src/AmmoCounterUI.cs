/*
 * Drives the ammo label each frame from Recycler's ammo figures. It picks one of three states
 * (normal, warning, empty), toggles the warning sprite, fires animator triggers and recolours the
 * label. Two Recycler events hook in from Start: a reload fires the "tween" trigger, and an
 * ammo-type change records whether special ammo is in use and sets the label colour. While special
 * ammo is active, the state methods leave that colour alone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Checks on the ammo of the player in Update
/// It will trigger an animation "Warn" or "Danger" to catch the player's attention
/// </summary>
public class AmmoCounterUI : MonoBehaviour
{
	private Text _ammoCountLabel;
	private Animator _animator;
	/// <summary>
	/// Multiplied directly by capacity, so it is a fraction, not a percentage: 0.25 with a capacity
	/// of 40 warns at 10 rounds or fewer.
	/// </summary>
	[Tooltip("Under which percent of the ammo capacity do we start warning the player")]
	public float WarnAtPctEmpty;
	public GameObject WarnSprite;
	public String TextWhenEmpty;

	/// <summary>
	/// Captured from the label in Start so that AllGood can restore the colour set in the editor.
	/// </summary>
	protected Color NormalStateColor;
	public Color AlmostEmptyColor;
	public Color EmptyColor;

	/// <summary>
	/// Set by the ammo-type event; when true, Warn, Empty and AllGood keep the bullet colour
	/// instead of their own.
	/// </summary>
	private bool _firingSpecialAmmo;

	private void Start()
	{
		_animator = GetComponent<Animator>();
		_ammoCountLabel = GetComponent<Text>();
		_firingSpecialAmmo = false;

		NormalStateColor = _ammoCountLabel.color;
		WarnSprite.SetActive(false);
		
		Recycler.Instance.OnAmmoReloaded += () => 
		{
			_animator.SetTrigger("tween");
		};
		Recycler.Instance.OnAmmoTypeChanged += (bulletType, bulletColor) => 
		{
			_firingSpecialAmmo = bulletType != BulletPool.BulletType.Regular;
			_ammoCountLabel.color = bulletColor;
		};
	}

	private void Update()
	{
		var ammoCount = Recycler.Instance.Ammo;
		var ammoCap = Recycler.Instance.AmmoCapacity;
		if (ammoCount > 0)
		{
			// Equality counts as warning, so the warning starts exactly at the threshold.
			if (ammoCount <= ammoCap * WarnAtPctEmpty)
			{
				Warn();
			}
			else
			{
				AllGood();
			}
			// With special rounds loaded, the label shows them separately from the rest, e.g. 3
			// special out of 10 total gives "3+7"; otherwise it shows the plain count.
			_ammoCountLabel.text = Recycler.Instance.SpecialAmmoRoundsLeft > 0 ? string.Format ("{0}+{1}", Recycler.Instance.SpecialAmmoRoundsLeft, ammoCount - Recycler.Instance.SpecialAmmoRoundsLeft): string.Format ("{0}", ammoCount);
		}
		else
		{
			Empty();
		}
	}

	private void AllGood()
	{
		WarnSprite.SetActive(false);
		if(!_firingSpecialAmmo) 
		{
			_ammoCountLabel.color = NormalStateColor;
		}
	}

	private void Warn()
	{
		WarnSprite.SetActive(true);
		// Runs on every frame while in the warning state, not only when the state is entered.
		_animator.SetTrigger("Warn");
		if(!_firingSpecialAmmo) 
		{
			_ammoCountLabel.color = AlmostEmptyColor;
		}
	}

	private void Empty()
	{
		WarnSprite.SetActive(false);
		_animator.SetTrigger("Danger");
		_ammoCountLabel.text = TextWhenEmpty;
		if(!_firingSpecialAmmo) 
		{
			_ammoCountLabel.color = EmptyColor;
		}
	}
}
