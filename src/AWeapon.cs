/*
 * Shared logic for weapons animated through the player ship's Animator. DeployAndUse sets the
 * deploy trigger and firing flag, and Retract clears them and opens a short grace period.
 * Subclasses call NotifyWeaponFired when a shot really goes out. While listening, each enemy kill
 * lowers KillsRemaining, and every RewardRequirement kills calls GiveReward. LoadUpgrades must set
 * Json and Progression before MaxRounds, Reward or the upgrade hook are read.
 */
using Boomlagoon.JSON;
using System.Collections;
using UnityEngine;

public abstract class AWeapon : MonoBehaviour {
	/// <summary>
	/// Seconds after a retract during which kills still count toward the reward.
	/// </summary>
	private const float RewardTime = 2;
	[Tooltip("Object created on reward")]
	public GameObject RewardPrefab;

	private bool _listeningForKills;
	public int KillsRemaining;
	protected JSONObject Json;
	protected JSONValue Progression;
	private Animator Animator;

	protected Vector3 ScreenCenter;
	protected Vector3 WorldScreenCenter;
	private IEnumerator _stopListeningForKillsCoroutine;
	public int Rounds;
	protected abstract string DeployTrigger { get; }

	public int RewardRequirement { get { return (int)Json["rewardRequirement"].Number; } }
	public int Reward { get { return (int)Json["reward"].Number; } }
	public bool InUse { get; private set; }
	protected abstract string FiringBool { get; }

	public abstract bool PlayerCanMove();

	protected virtual void Start() {
		Animator = Assets.Props.Player.SpaceShip.Instance.Animator;

		ScreenCenter = new Vector3(Screen.width / 2.0f, Screen.height / 2.0f);
		WorldScreenCenter = Camera.main.ScreenToWorldPoint(ScreenCenter);
		WorldScreenCenter.z = 0;
	}

	public void DeployAndUse() {
		if (InUse)
			return;

		if (Rounds <= 0) {
			AudioController.Play("Ammo_Empty_01");
			return;
		}

		Animator.SetTrigger(DeployTrigger);
		Animator.SetBool(FiringBool, true);
		InUse = true;
	}

	public void Retract() {
		if (!InUse)
			return;

		Animator.ResetTrigger(DeployTrigger);
		Animator.SetBool(FiringBool, false);
		InUse = false;

		DoRetract();
		_stopListeningForKillsCoroutine = StopListeningForKills();
		StartCoroutine(_stopListeningForKillsCoroutine);
	}

	protected virtual void DoRetract() { }

	protected void NotifyWeaponFired() {
		// Removing the handler first keeps it registered only once across repeated shots. Stopping
		// the pending coroutine keeps an earlier retract from ending this firing's window.
		Enemy.OnEnemyKilled -= CheckReward;
		if (_stopListeningForKillsCoroutine != null) {
			StopCoroutine(_stopListeningForKillsCoroutine);
		}

		_stopListeningForKillsCoroutine = null;
		Enemy.OnEnemyKilled += CheckReward;
		_listeningForKills = true;
	}

	private IEnumerator StopListeningForKills() {
		yield return new WaitForSeconds(RewardTime);

		_listeningForKills = false;
		Enemy.OnEnemyKilled -= CheckReward;
		_stopListeningForKillsCoroutine = null;
	}

	public int MaxRounds {
		get {
			if (Json == null)
				return 0;

			if (!Json.ContainsKey("maxRounds"))
				return 0;

			if (Json["maxRounds"].Array == null)
				return 0;

			// Progression is the upgrade level used as the index, so level 1 reads the second
			// maxRounds entry.
			return (int)Json["maxRounds"].Array[(int)Progression.Number].Number;
		}
	}

	public void LoadUpgrades() {
		// A weapon with no stored progression starts at level 0, and Rounds is refilled to that
		// level's maximum.
		Progression = Story.Instance.Progression[Json["id"].Str] ?? new JSONValue(0);
		KillsRemaining = RewardRequirement;
		Rounds = MaxRounds;
		_doLoadUpgrades();
	}

	protected abstract void _doLoadUpgrades();

	public int Reload(int nb) {
		int newTotal = Rounds + nb;
		// With Rounds 8, nb 5 and MaxRounds 10, Rounds becomes 10.
		Rounds = Mathf.Min(newTotal, MaxRounds);
		return Rounds;
	}

	private void CheckReward() {
		if (!_listeningForKills || RewardRequirement == 0)
			return;

		KillsRemaining--;

		if (KillsRemaining > 0)
			return;

		GiveReward();
		// Adding instead of resetting carries over any overshoot. With a requirement of 3 the
		// count runs 3, 2, 1, 0, then a reward, then back to 3.
		KillsRemaining += RewardRequirement;
	}

	protected abstract void GiveReward();

	protected virtual void OnDestroy() {
        if (Enemy.OnEnemyKilled != null)
			Enemy.OnEnemyKilled -= CheckReward;
	}
}
