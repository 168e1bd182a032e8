/*
 * Jammer special ability. SpecialAbilityIsLive spends a round and starts DoJam. DoJam raises
 * OnJammed, shows the wave, and destroys every TakeHits object that bounces bullets. It then
 * pushes each living enemy toward the screen's vertical center for just long enough to reach it.
 * After JamDuration it stops the sound, retracts the ability and hides the wave.
 */
using System.Collections;
using Assets.Props.Player;
using UnityEngine;
using Random = UnityEngine.Random;

public class Jammer : ASpecialAbility
{
    public delegate void OnJammedHandler();

    public static event OnJammedHandler OnJammed;

    public float JamDuration;
    public float WarmupDuration;
    public GameObject WavePrefab;

    private bool _canMove;
    private GameObject _wave;

    void Start()
    {
        base.Start();

        _canMove = true;

        _wave = Instantiate(WavePrefab);
        _wave.SetActive(false);
    }

    void SpecialAbilityIsLive()
    {
        // A disabled (unequipped) jammer ignores the call, so only the equipped one jams.
        if (!enabled) // safety ward, it happened that one jammer would jam twice ...
            return;

        Rounds--;
        NotifyWeaponFired();

        // Started by name, so renaming DoJam breaks the call without a compile error.
        StartCoroutine("DoJam");
    }

    public override bool PlayerCanMove()
    {
        return _canMove;
    }

    public override SpecialAbilities SpecialAbilityType
    {
        get { return SpecialAbilities.JAMMER; }
    }

    private IEnumerator DoJam()
    {
        AudioController.Play("jammer");

        if (OnJammed != null)
            OnJammed();

        _wave.SetActive(true);

        var takeHits = FindObjectsOfType<TakeHits>();
        for (int i = 0; i < takeHits.Length; i++)
        {
            if (takeHits[i].BounceBullets)
                Destroy(takeHits[i].gameObject);
        }

        // The world y of the middle of the screen.
        var centerY = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, 0)).y;

        foreach (var enemy in Enemy.GetAllLivingEnemies())
        {
            var enemyY = enemy.transform.position.y;
            var delta = centerY - enemyY;
            // Speed equals ScreenTravelTimeFactor, and the push lasts distance divided by speed.
            // For example, an enemy at y 6 with center 0 and factor 2 gets (0, -2) added for 3
            // seconds, which covers the 6 units to the center.
            var velocityVector = Vector2.up * Mathf.Sign(delta) * enemy.ScreenTravelTimeFactor;
            var forTime = Mathf.Abs(delta) / enemy.ScreenTravelTimeFactor;

            enemy.GetComponent<Rigidbody2D>().velocity += velocityVector;
            StartCoroutine(ResetVelocity(enemy, forTime));
        }

        // wait for jam to be over
        yield return new WaitForSeconds(JamDuration);

        AudioController.Stop("jammer");

        SpaceShip.Instance.RetractSpecialAbility();
        _wave.SetActive(false);
    }

    private IEnumerator ResetVelocity(Enemy enemy, float inSeconds)
    {
        yield return new WaitForSeconds(inSeconds);
        // A destroyed or dead enemy is skipped. Otherwise RecomputeSpeed replaces the added push.
        if (enemy != null && enemy.HitPoints > 0)
            enemy.RecomputeSpeed();
    }

    protected override void _doLoadUpgrades()
    {
        // Overwrites the inspector value each time upgrades load.
        JamDuration = (float)Json["power"].Array[(int)Progression.Number].Number;
    }
}
