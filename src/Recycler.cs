/*
 * Ammo and pickup hub, reached through the static Instance set in Awake. It holds the regular ammo
 * count and a counter of special rounds, turns scrap into ammo and metal, and applies crate,
 * big-gun, special-ability and boss pickups to the ship. Metal totals persist in PlayerPrefs
 * through MetalRecycled, whose setter also plays a sound and feeds Stats. Shoot spends ammo,
 * reverts to regular bullets when special rounds run out, and raises OnAmmoEmpty at zero. Open and
 * Close drive the reload label, which Update rewrites every frame.
 */
using Assets.Editor.Scripts.MonoBehaviours.Props.Bullets.BulletOld;
using Assets.Props.Bullets;
using Assets.Props.Player;
using Assets.Scripts.MonoBehaviours.Props.Enemies.Boss;
using Assets.Scripts.MonoBehaviours.Props.GameSystem;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;

public class Recycler : MonoBehaviour
{
    public int AmmoCapacity;
    public int InitialAmmo;
    public Text CurrentReloadLabel;

    /// <summary>
    /// Ammo gained since the last Open, shown on the reload label.
    /// </summary>
    private int _currentReload;
    private bool _infiniteAmmo;
    private Animator _currentReloadTween;

    public Color ColorWhenReloading;
    public Color ColorWhenBurningAmmo;

    public Animator RecycledMetalNotif;
    public TextMesh RecycledMetalNotifCount;

    public GameObject RecycledBigGunNotif;
    public TextMesh RecycledBigGunNotifCount;
    public GameObject RecycledSpecialAmmoNotif;
    public TextMesh RecycledSpecialAmmoNotifCount;

    public SpriteRenderer GunFlareSprite;

    [Tooltip("Number of scraps needed for one unit of recycled metal")]
    public int RecycleBatchSize;
    /// <summary>
    /// Metal fragments not yet turned into whole metal units.
    /// </summary>
    private float _currentRecycleBatch;
    /// <summary>
    /// Metal from ammo garbage since the last Open, shown in the popup.
    /// </summary>
    private float _currentMetalRecycled;

    public delegate void AmmoReloadedEvent();
    public delegate void AmmoEmptyEvent();
    public delegate void AmmoTypeChangedEvent(BulletPool.BulletType bulletType, Color bulletColor);
    public delegate void OnMetalRecycledHandler(int nbMetal);

    public event AmmoReloadedEvent OnAmmoReloaded;
    public event AmmoEmptyEvent OnAmmoEmpty;
    public event AmmoTypeChangedEvent OnAmmoTypeChanged;
    public event OnMetalRecycledHandler OnMetalRecycled;

    public int Ammo { get; private set; }
    public int SpecialAmmoRoundsLeft { get; private set; }

    public static Recycler Instance { get; private set; }

    public static int MetalRecycled
    {
        get { return PlayerPrefs.GetInt("MetalRecycled", 0); }
        set
        {
            // Gain is the difference from the stored total. If the new value is lower, the whole
            // new value counts as gain: stored 10 set to 14 gives 4, stored 10 set to 3 gives 3.
            int metalRecycledNow = value - MetalRecycled;
            if (value < MetalRecycled)
                metalRecycledNow = value;

            // Only a positive gain plays the sound and reaches Stats, so the reset to 0 in Start
            // stores 0 without adding anything.
            if (metalRecycledNow > 0)
            {
                AudioController.Play("metal_convert_powerup");
                Stats.Instance.AddMetal(metalRecycledNow);
            }
            PlayerPrefs.SetInt("MetalRecycled", value);
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
	{
        if (CurrentReloadLabel != null)
        {
            _currentReloadTween = CurrentReloadLabel.GetComponent<Animator>();
            CurrentReloadLabel.enabled = false;
        }

        MetalRecycled = 0;
        _currentMetalRecycled = 0;

        SpecialAmmoRoundsLeft = 0;

        _infiniteAmmo = false;
        Reset();
    }

    public void Reset()
    {
        // Starting ammo is clamped to AmmoCapacity.
        Ammo = Mathf.Min(InitialAmmo, AmmoCapacity);
        _currentReload = 0;

        // Seeding with a full batch makes the first fragment already yield metal: with size 5, one
        // fragment makes 6, giving 1 metal and 1 left over.
        _currentRecycleBatch = RecycleBatchSize;
    }

    public void Reload(int nb)
    {
        AudioController.Play("scraps_vacuumed");
        if (OnAmmoReloaded != null)
        {
            OnAmmoReloaded();
        }
        if (_currentReloadTween != null)
            _currentReloadTween.SetTrigger("tween");
        // Ammo is clamped at capacity, but _currentReload and Stats get the full nb, so the label
        // can show more than was actually stored.
        ReloadAmmo(nb);
        _currentReload += nb;
    }

    private void ReloadAmmo(int nb)
    {
        Ammo = Mathf.Min(Ammo + nb, AmmoCapacity);
        Stats.Instance.AddAmmoCollected(nb);
    }

    public void Recycle(AmmoGarbage garbage)
    {
        AudioController.Play("reload_ammo_powerup");
        Reload(garbage.NbAmmo);

        _currentRecycleBatch += garbage.NbMetalFragment;
        // The remainder is taken before conversion and restored at the end, so partial batches
        // carry over. Example: size 4, batch 3, plus 6 fragments gives 9, so 2 metal and 1 left.
        float leftOver = _currentRecycleBatch % RecycleBatchSize;

        int nbMetal = (int)(_currentRecycleBatch / RecycleBatchSize);
        if (nbMetal > 0)
        {
            // The premium doubling applies to whole metal units after batching, not to fragments.
            int recycledMetalMultiplicator = Story.Instance.HasPremiumRecycler ? 2 : 1;
            nbMetal *= recycledMetalMultiplicator;

            MetalRecycled += nbMetal;
            FireMetalRecycledEvent(nbMetal);
            _currentMetalRecycled += nbMetal;
            RecycledMetalNotif.SetTrigger("Popup");
            // Shows the running total since Open, not this pickup's amount.
            RecycledMetalNotifCount.text = string.Format("+{0}", (int)_currentMetalRecycled);
        }

        _currentRecycleBatch = leftOver;
    }

    /// <summary>
    /// Metal pickups skip batching and give no ammo; only the premium doubling applies, and the
    /// popup shows this pickup's amount.
    /// </summary>
    public void Recycle(MetalGarbage garbage)
    {
        int nbMetal = garbage.NbMetal;

        int recycledMetalMultiplicator = Story.Instance.HasPremiumRecycler ? 2 : 1;
        nbMetal *= recycledMetalMultiplicator;

        FireMetalRecycledEvent(nbMetal);
        MetalRecycled += nbMetal;
        RecycledMetalNotif.SetTrigger("Popup");
        RecycledMetalNotifCount.text = string.Format("+{0}", nbMetal);
    }

    public void Recycle(BigGunGarbage garbage)
    {
        AudioController.Play("bonus_scraps");
        RecycledBigGunNotif.GetComponent<Animator>().SetTrigger("Popup");
        RecycledBigGunNotifCount.text = string.Format("+{0}", garbage.NbBigGunAmmo);

        ABigGun gun = SpaceShip.Instance.CurrentBigGun;
        gun.Reload(garbage.NbBigGunAmmo);
        Stats.Instance.AddBigGunCrateCollected();
    }

    public void Recycle(SpecialAbilityGarbage garbage)
    {
        AudioController.Play("bonus_scraps");
        RecycledSpecialAmmoNotif.GetComponent<Animator>().SetTrigger("Popup");
        RecycledSpecialAmmoNotifCount.text = string.Format("+{0}", garbage.NbSpecialAbilityAmmo);

        ASpecialAbility gun = SpaceShip.Instance.CurrentSpecialAbility;
        gun.Reload(garbage.NbSpecialAbilityAmmo);
        Stats.Instance.AddSpecialAbilityCrateCollected();
    }

    public void Recycle(BulletCrate crate)
    {
        AudioController.Play("reload_ammo_powerup");
        SpaceShip.Instance.CurrentBulletType = crate.BulletType;
        if (OnAmmoTypeChanged != null)
            OnAmmoTypeChanged(crate.BulletType, crate.BulletColor);
        // Crate rounds go to both Ammo and the special counter, and Ammo is not clamped to
        // AmmoCapacity here. A second crate adds its rounds and switches the type.
        Ammo += crate.Rounds;
        SpecialAmmoRoundsLeft += crate.Rounds;
        GunFlareSprite.color = crate.BulletColor;
        Stats.Instance.AddTruckCollected(crate.BulletType);
    }

    public void Recycle(BossGarbage garbage)
    {
        AudioController.Play("get_new_weapons");
        AWeapon bossWeapon = SpaceShip.Instance.EquipWeapon(garbage.WeaponName);
        bossWeapon.LoadUpgrades();

    }

    /// <summary>
    /// Used from Shoot once the special rounds reach zero.
    /// </summary>
    private void ReturnToRegularAmmo()
    {
        SpaceShip.Instance.CurrentBulletType = BulletPool.BulletType.Regular;
        GunFlareSprite.color = Color.white;
        if (OnAmmoTypeChanged != null)
            OnAmmoTypeChanged(BulletPool.BulletType.Regular, Color.white);
    }

    public bool HasAmmo()
    {
        return Ammo > 0;
    }

    public void Shoot()
    {
        // Infinite ammo freezes the count, but special rounds still run down and still revert to
        // regular bullets.
        if (!_infiniteAmmo)
            Ammo--;

        if (SpecialAmmoRoundsLeft > 0)
        {
            SpecialAmmoRoundsLeft--;
            if (SpecialAmmoRoundsLeft <= 0)
                ReturnToRegularAmmo();
        }

        // Fires on each shot that leaves Ammo at exactly zero.
        if (Ammo == 0)
        {
            Stats.Instance.AddZeroAmmo();
            if (OnAmmoEmpty != null)
                OnAmmoEmpty();
        }
    }

    public void SetInfiniteAmmo()
    {
        _infiniteAmmo = true;
    }

    /// <summary>
    /// Starts a reload session: clears the counters shown by the label and popup, and shows the
    /// label in ColorWhenReloading.
    /// </summary>
    public void Open()
    {
        _currentReload = 0;

        _currentMetalRecycled = 0;

        if (CurrentReloadLabel != null)
        {
            CurrentReloadLabel.color = ColorWhenReloading;
            CurrentReloadLabel.enabled = true;
        }
    }

    public void Close()
    {
        // Only triggers the disappear animation; the label stays enabled and the counters keep
        // their values.
        if (_currentReloadTween != null)
            _currentReloadTween.SetTrigger("bigTweenDisappear");
    }

    void Update()
    {
        // Shows FULL at capacity, otherwise the reload gain with a plus sign, so a gain of 0 shows
        // +0.
        if (CurrentReloadLabel != null)
            CurrentReloadLabel.text = Ammo >= AmmoCapacity
                                          ? "FULL"
                                          : string.Format("{0}{1}", (_currentReload >= 0 ? "+" : string.Empty),
                                                          _currentReload);
    }


    private void FireMetalRecycledEvent(int nb)
    {
        if (OnMetalRecycled != null)
            OnMetalRecycled(nb);
    }
}
