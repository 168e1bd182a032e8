/*
 * The player ship moves only vertically and has two modes. Below ReloadZone it is connected: the
 * recycler is open and the special-ability button shows. Above it the ship is disconnected: the
 * recycler is closed and the big-gun button shows. SpaceShipHandle feeds target heights into
 * MoveTo. An upward move of more than 0.01 while connected disconnects the ship, and Update
 * reconnects it once it drops back to ReloadZone. While the fire area is held and the ship is
 * disconnected, the main cannon fires in a loop of coroutines paced by CannonCooldown. Awake
 * publishes the static Instance. Start locks the weapon buttons for one second, hooks the vacuum
 * mode to the gravity events, and starts the level audio.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Input = UnityEngine.Input;
using Random = UnityEngine.Random;

namespace Assets.Props.Player
{
    public class SpaceShip : MonoBehaviour
    {
        public Transform Muzzle;
        public BulletPool BulletPool;
        [Tooltip("Sensitivity zone (at what height will the player be considered connected, in % of screen height")]
        public float ConnectionZone;
        public GameObject UpperBound;
        public GameObject LowerBound;
        public GameObject Sprite;
        public GameObject VacuumSprite;
        public bool IsConnected { get; private set; }
        public Recycler Recycler;
        public Toggle SpecialAbilityButton;
        public delegate void ShipConnectedEvent();

        public event ShipConnectedEvent OnShipConnected;
        public delegate void ShipDisconnectedEvent();

        public event ShipConnectedEvent OnShipDisconnected;

        public Vector2 MaxSpeed;

        public float CannonCooldown;
        /// <summary>
        /// Written by SpaceShipUpgrades after it computes CannonCooldown.
        /// </summary>
        public static float InitialCannonCooldown;
        public bool CanFire { get; private set; }
        /// <summary>
        /// Keeps DoFire rescheduling itself after each cooldown. Setting it false is how every stop
        /// path ends the firing loop.
        /// </summary>
        private bool _isFiring = false;

        /// <summary>
        /// True for one second after Start. During that time all four big-gun and special-ability
        /// button handlers return at once.
        /// </summary>
        private bool _weaponsAreLockedBecauseSomeIdiotDoubleClicksAfterPressingNextGame;

        /// <summary>
        /// Set by Lock. While true, MoveTo does nothing and DoFire leaves CanFire false after its
        /// cooldown.
        /// </summary>
        private bool _locked;

        public Animator Animator;
        public bool CanInterruptBG
        {
            get { return Animator.GetBool("CanInterruptBG"); }
            set { Animator.SetBool("CanInterruptBG", value); }
        }

        public bool Jammed { get; set; }

        private bool _vacuuming;
        /// <summary>
        /// Remembers that the fire area is still held, so Disconnect can resume firing as soon as
        /// the ship leaves the reload zone.
        /// </summary>
        private bool _isFiringAreaPressed = false;
        public Toggle BigGunButton;

        private bool CanMove {
            // A null weapon counts as allowing movement. Both equipped weapons must allow it.
            get { return (CurrentBigGun == null || CurrentBigGun.PlayerCanMove()) && (CurrentSpecialAbility == null || CurrentSpecialAbility.PlayerCanMove()); }
        }

        public BulletPool.BulletType CurrentBulletType {
            get { return BulletPool.CurrentType; }
            set { BulletPool.CurrentType = value; }
        }

        public int MaxAmmo {
            get { return Recycler.AmmoCapacity; }
        }

        public static SpaceShip Instance { get; private set; }
        /// <summary>
        /// World-space y. The ship counts as connected at or below this height.
        /// </summary>
        public float ReloadZone { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            IsConnected = false;
            CanFire = true;
            CanInterruptBG = true;
            ResetReloadZone();
            _weaponsAreLockedBecauseSomeIdiotDoubleClicksAfterPressingNextGame = true;
            // Invoke looks the method up by its name string, so renaming that method silently
            // stops the unlock.
            Invoke("UnlockWeaponsBecauseSomeIdiotDoubleClicksAfterPressingNextGame", 1);
            
            BulletPool.CurrentType = global::BulletPool.BulletType.Regular;

            RotatingGravity.Instance.OnGravityNormal += StopVacuuming;
            RotatingGravity.Instance.OnGravityVacuums += StartVacuuming;
            VacuumSprite.SetActive(false);


            // This function starts the sound engine for the levels
            AudioController.Play("Game");
        }

        private void UnlockWeaponsBecauseSomeIdiotDoubleClicksAfterPressingNextGame()
        {
           _weaponsAreLockedBecauseSomeIdiotDoubleClicksAfterPressingNextGame = false;
        }

        private void StartVacuuming()
        {
            // Vacuum mode only starts while connected. A repeat call during vacuuming is ignored,
            // so the tilt is counted once per vacuum.
            if (!IsConnected || _vacuuming)            
                return;

            _vacuuming = true;
            Stats.Instance.AddTilt();
            VacuumSprite.SetActive(true);
            AudioController.Play("vacuum_mode");
            Animator.SetBool("Vacuum", true);
        }

        private void StopVacuuming()
        {
            VacuumSprite.SetActive(false);
            AudioController.Stop("vacuum_mode");
            _vacuuming = false;
            Animator.SetBool("Vacuum", false);
        }

        void Update()
        {
            Animator.SetBool("OutOfAmmo", !Recycler.HasAmmo());
            Animator.SetBool("Connect", IsConnected);

            if (UnityEngine.Input.GetButtonDown("Fire"))
                FiringAreaPressed();

            if (UnityEngine.Input.GetButtonUp("Fire"))
                FiringAreaReleased();

            // The "BlowAll" button toggles the special ability when connected and the big gun when
            // disconnected. When connected with no special ability equipped, it does nothing.
            if (UnityEngine.Input.GetButtonDown("BlowAll"))
            {
                if (IsConnected)
                {
                    if (CurrentSpecialAbility)
                    {
                        if (CurrentSpecialAbility.InUse)
                            RetractSpecialAbility();
                        else
                            SpecialAbilityButtonPressed();
                    }
                }
                else if (CurrentBigGun)
                {
                    if (CurrentBigGun.InUse)
                        BigGunButtonReleased();
                    else
                        BigGunButtonPressed();
                }
            }

            KeepInBounds();

            // Firing stops before connecting. Because Connect sets IsConnected, this branch runs
            // only once per descent into the zone.
            if (!IsConnected && transform.position.y <= ReloadZone)
            {                
                StopFiring();
                Connect();
            }
        }

        public void FiringAreaPressed()
        {
            _isFiringAreaPressed = true;
            StartFiring();
        }

        private void StartFiring()
        {
            if (IsConnected)
                return;

            if (_isFiring)
                return;

            // Set before the CanFire check. If the fire area is pressed during a cooldown, the
            // running DoFire still sees the flag when its wait ends and fires again, so the press
            // is not lost.
            _isFiring = true; // For the autofire feature to be possible

            if (!CanFire)
                return;

            if (CurrentBigGun != null && CurrentBigGun.InUse) // player could press on the firing area because the cursor slides on it after clicking on the big gun
                BigGunButtonReleased();
            
            Fire();
        }

        public void FiringAreaReleased()
        {
            _isFiringAreaPressed = false;
            StopFiring();
        }

        private void StopFiring()
        {
            _isFiring = false;
        }

        private void Fire()
        {
            StartCoroutine(DoFire());
        }

        IEnumerator DoFire()
        {
            Animator.SetTrigger("Firing");

            // An empty magazine still plays the firing trigger and runs the full cooldown, so the
            // empty sound repeats at the fire rate while held.
            if (Recycler.HasAmmo())
            {                
                Bullet bullet = BulletPool.GetBullet();
                bullet.gameObject.SetActive(true);
                bullet.transform.position = Muzzle.position;
                Stats.Instance.AddShot();
                Recycler.Shoot();
            }
            else
                AudioController.Play("Ammo_Empty_01");
            
            CanFire = false;
            yield return new WaitForSeconds(CannonCooldown);
            // A lock taken during the cooldown keeps the cannon off until it is released.
            CanFire = !_locked;

            // Each shot schedules the next one, so only one chain runs at a time. Releasing the
            // fire area, connecting, or Lock ends the chain at its next check.
            if (_isFiring)
                StartCoroutine(DoFire());
        }

        public void MoveTo(float newPosY)
        {
            if (_locked)
                return;

            // Jamming mirrors the target between the bounds. For example, with the lower bound at
            // -4, the upper at 4 and a target of 3, the result is 4 + (-4) - 3 = -3.
            if (Jammed)
            {
                // Reverse Movements > takes into account the lower and upper bounds
                var y1 = LowerBound.transform.position.y;
                var y2 = UpperBound.transform.position.y;
                newPosY = y2 + y1 - newPosY;
            }
            
            if (IsConnected)
            {
                // Only an upward target more than 0.01 above the current height disconnects.
                // Downward or tiny moves while connected are ignored. After a disconnect, the same
                // call goes on to move the ship.
                if (newPosY - transform.position.y > 0.01f) 
                    Disconnect();

            }
            if (IsConnected)
                return;
          
            if (!CanMove)
                return;

            transform.position = new Vector3(transform.position.x, newPosY, transform.position.z);
        }

        /// <summary>
        /// Locks now and unlocks after time seconds, through Invoke by the name "Unlock".
        /// </summary>
        public void Lock(float time)
        {
            Lock(true);
            Invoke("Unlock", time);
        }

        public void Lock(bool locked)
        {            
            _locked = locked;
            // Hides the handle object, which stops its per-frame axis movement. MoveTo also
            // ignores targets while locked.
            SpaceShipHandle.Instance.gameObject.SetActive(!locked);
            
            // Releasing the fire area clears _isFiring, so any running DoFire chain stops after
            // its cooldown.
            FiringAreaReleased();
            CanFire = !locked;
        }

        private void Unlock()
        {
            Lock(false);
        }



        private void KeepInBounds()
        {
            // Lower Bound
            if (transform.position.y < LowerBound.transform.position.y)
                transform.position = new Vector3(transform.position.x, LowerBound.transform.position.y, transform.position.z);

            // Upper Bound
            if (transform.position.y > UpperBound.transform.position.y)            
                transform.position = new Vector3(transform.position.x, UpperBound.transform.position.y, transform.position.z);
            
        }

        private void Connect()
        {
            AudioController.Play("connexion_base");

            // Snaps the ship exactly onto ReloadZone, so a fast descent does not leave it below
            // the line.
            transform.position += new Vector3(0, ReloadZone - transform.position.y, 0);
            
            if (CurrentBigGun != null && CurrentBigGun.InUse)
                RetractBigGun();
            
            IsConnected = true;
            SwitchToSpecialAbilityButton();
            Recycler.Open();

            if (OnShipConnected != null)
                OnShipConnected();
        }

        public void Disconnect()
        {
            AudioController.Play("deconnexion_base");
            AudioController.Stop("vacuum_mode");
            IsConnected = false;
            SwitchToBigGunButton();
            Recycler.Close();
            VacuumSprite.SetActive(false);
            if (OnShipDisconnected != null)
                OnShipDisconnected();
            // Resumes firing if the fire area was held through the connected period.
            if (_isFiringAreaPressed)
                StartFiring();
        }

        public void ResetReloadZone()
        {
            // Only the y of the converted point is used. The x and depth values passed here do not
            // affect the result.
            ReloadZone = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height * ConnectionZone)).y;
        }

        public void NoReloadZone()
        {
            // Moves the connection line to world y 0, so the ship connects only at or below that
            // height.
            ReloadZone = 0;
        }

        #region SpecialAbility and BigGun

        private void SwitchToCorrectButton()
        {
            if (IsConnected)
                SwitchToSpecialAbilityButton();
            else
                SwitchToBigGunButton();
        }

        private void SwitchToBigGunButton()
        {
            // Both buttons are null-checked, so a scene without one of them still works. The
            // big-gun button shows only if a big gun is equipped.
            if (SpecialAbilityButton != null)
                SpecialAbilityButton.gameObject.SetActive(false);
            if (BigGunButton != null)
                BigGunButton.gameObject.SetActive(CurrentBigGun != null);
        }

        private void SwitchToSpecialAbilityButton()
        {
            if (SpecialAbilityButton != null)
                SpecialAbilityButton.gameObject.SetActive(CurrentSpecialAbility != null);
            if (BigGunButton != null)
                BigGunButton.gameObject.SetActive(false);
        }

        public void EquipWeapons(ABigGun.BigGunType bigGun, ASpecialAbility.SpecialAbilities specialAbility)
        {
            EquipBigGun(bigGun);
            EquipSpecialAbility(specialAbility);

            // Always ends in the disconnected button layout, unlike EquipWeapon, which follows the
            // current connection state.
            SwitchToBigGunButton();
        }

        /// <summary>
        /// Tries the name as a big-gun type first, then as a special ability, and returns the
        /// equipped component. It returns null if neither attempt succeeds. An exception thrown
        /// inside EquipBigGun also falls through to the special-ability attempt.
        /// </summary>
        public AWeapon EquipWeapon(string weaponName)
        {
            try
            {
                var bigGun = (ABigGun.BigGunType) Enum.Parse(typeof(ABigGun.BigGunType), weaponName); // cast
                EquipBigGun(bigGun);
                SwitchToCorrectButton();
                return CurrentBigGun;
            }
                // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }

            try
            {
                var specialAbility =
                    (ASpecialAbility.SpecialAbilities) Enum.Parse(typeof(ASpecialAbility.SpecialAbilities), weaponName);
                EquipSpecialAbility(specialAbility);
                SwitchToCorrectButton();
                return CurrentSpecialAbility;
            }
                // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }

            return null;
        }
        #endregion

        #region BigGun

        public void BigGunButtonPressed()
        {
            if (_weaponsAreLockedBecauseSomeIdiotDoubleClicksAfterPressingNextGame)
                return;

            if (CurrentBigGun.InUse)
                return;
            
            DeployBigGun();
        }

        public void DeployBigGun()
        {
            CurrentBigGun.DeployAndUse();

            // DeployAndUse can leave the gun not in use. In that case the button is not toggled
            // and no sound plays.
            if (!CurrentBigGun.InUse) // Deployment of the big gun was not successfull, maybe there wasn't enough ammo between maintenances
                return;

            BigGunButton.isOn = true;
            AudioController.Play("touch_SA_BG");
        }

        public void BigGunButtonReleased()
        {
            if (_weaponsAreLockedBecauseSomeIdiotDoubleClicksAfterPressingNextGame)
                return;

            if (!CurrentBigGun.InUse)
                return;

            RetractBigGun();            
        }

        public void RetractBigGun()
        {
            BigGunButton.isOn = false;
            CurrentBigGun.Retract();
        }

        /// <summary>
        /// The previous gun is disabled first. A type with no case here leaves CurrentBigGun
        /// unchanged, so the previous gun is re-enabled below. A missing component yields null and
        /// no gun at all. The selection is saved either way.
        /// </summary>
        public void EquipBigGun(ABigGun.BigGunType bigGun)
        {
            if (CurrentBigGun != null)
                CurrentBigGun.enabled = false;

            switch (bigGun)
            {
                case ABigGun.BigGunType.SUPERSHOT:
                    CurrentBigGun = GetComponent<Supershot>();
                    break;
                case ABigGun.BigGunType.VULCAIN_GUN:
                    CurrentBigGun = GetComponent<VulcainGun>();
                    break;
                case ABigGun.BigGunType.LASER:
                    CurrentBigGun = GetComponent<Laser>();
                    break;
                case ABigGun.BigGunType.ATOMIC_NODE:
                    CurrentBigGun = GetComponent<AtomicNode>();
                    break;
                case ABigGun.BigGunType.TESLA_GUN:
                    CurrentBigGun = GetComponent<TeslaGun>();
                    break;
            }

            if (CurrentBigGun != null)
                CurrentBigGun.enabled = true;

            ABigGun.SelectedBigGun = bigGun;
        }

        public ABigGun CurrentBigGun { get; private set; }
        #endregion

        #region Special Ability

        public void SpecialAbilityButtonPressed()
        {
            if (_weaponsAreLockedBecauseSomeIdiotDoubleClicksAfterPressingNextGame)
                return;

            if (CurrentSpecialAbility.InUse)
                return;

            DeploySpecialAbility();
        }

        public void DeploySpecialAbility()
        {
            CurrentSpecialAbility.DeployAndUse();

            // Mirrors DeployBigGun: the button and sound change only if the ability actually went
            // into use.
            if (!CurrentSpecialAbility.InUse) // Deployment of the special ability was not successfull, maybe there wasn't enough ammo between maintenances
                return;

            AudioController.Play("touch_SA_BG");
            SpecialAbilityButton.isOn = true;
        }

        public void RetractSpecialAbility()
        {
            CurrentSpecialAbility.Retract();
            SpecialAbilityButton.isOn = false;
        }

        /// <summary>
        /// Works like EquipBigGun. NOTHING has no case, so it keeps and re-enables the previously
        /// equipped ability while still saving NOTHING as the selection.
        /// </summary>
        public void EquipSpecialAbility(ASpecialAbility.SpecialAbilities specialAbility)
        {
            if (CurrentSpecialAbility != null)
                CurrentSpecialAbility.enabled = false;

            switch (specialAbility)
            {
                case ASpecialAbility.SpecialAbilities.BLAST:
                    CurrentSpecialAbility = GetComponent<Blast>();
                    break;
                case ASpecialAbility.SpecialAbilities.TIMEFREEZE:
                    CurrentSpecialAbility = GetComponent<SuperFreeze>();
                    break;
                case ASpecialAbility.SpecialAbilities.NAPALM:
                    CurrentSpecialAbility = GetComponent<NapalmShot>();
                    break;
                case ASpecialAbility.SpecialAbilities.SECOND_WALL:
                    CurrentSpecialAbility = GetComponent<SecondWall>();
                    break;
                case ASpecialAbility.SpecialAbilities.JAMMER:
                    CurrentSpecialAbility = GetComponent<Jammer>();
                    break;
            }

            if (CurrentSpecialAbility != null)
                CurrentSpecialAbility.enabled = true;

            ASpecialAbility.SelectedSpecialAbility = specialAbility;
        }
        #endregion

        public ASpecialAbility CurrentSpecialAbility { get; private set; }
    }
}
