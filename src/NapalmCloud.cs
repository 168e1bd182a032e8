/*
 * Trigger area for napalm. Activate enables the collider and clears the counts. Deactivate
 * disables it and reports the counts to OnNapalmCloudEnded. In normal mode, each enemy entry is
 * counted by type, damage over time is applied while the enemy stays, and it is stopped on exit.
 * In boss mode, the cloud deactivates any object on the "Bullets" layer that enters and applies no
 * damage.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Props;

public class NapalmCloud : MonoBehaviour
{
    public delegate void OnNapalmCloudEndedHandler(Dictionary<Enemy.EnemiesTypes, int> enemiesDamaged);
    /// <summary>
    /// A static delegate field rather than an event, shared by every cloud.
    /// </summary>
    public static OnNapalmCloudEndedHandler OnNapalmCloudEnded;

    public GameObject ExplosionPrefab;
    public float Damage;
    public float Interval;
    public bool BossNapalm;
    public System.Action OnCloudLoaded;

    private readonly Dictionary<Enemy.EnemiesTypes, int> _affectedEnemies = new Dictionary<Enemy.EnemiesTypes, int>();

    private void Start()
    {
        // Because Start calls Deactivate, OnNapalmCloudEnded fires once at startup with an empty
        // dictionary.
        Deactivate();
    }

    public void Deactivate()
    {
        GetComponent<BoxCollider2D>().enabled = false; // can't destroy right away (?)
        if (OnNapalmCloudEnded != null)
            OnNapalmCloudEnded(_affectedEnemies);
    }

    public void Activate()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        // Handlers receive this same dictionary instance, and it is emptied on the next Activate.
        _affectedEnemies.Clear();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (BossNapalm)
        {
            if (LayerMask.LayerToName(coll.gameObject.layer) != "Bullets")
                return;
			
            coll.gameObject.SetActive(false);
		}
		else
        {
			if (coll.tag != "enemy")
				return;

			Enemy enemy = coll.GetComponent<Enemy>();

			int hits;

			// Counts entries, not distinct enemies: an enemy that leaves and re-enters is counted
			// twice.
			if (_affectedEnemies.TryGetValue(enemy.Type, out hits))
				_affectedEnemies[enemy.Type] = hits + 1;
			else
				_affectedEnemies.Add(enemy.Type, 1);
		}
    }

    /// <summary>
    /// Calls OnTriggerEnter and sets the status of the target at the same time (we don't want to set both if they're both inside the cloud like a bullet )
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (BossNapalm || other.tag != "enemy") return;

        Enemy enemy = other.GetComponent<Enemy>();

        // Called on every stay callback while the enemy remains inside. How repeated calls combine
        // is decided by DOTEffect.
        DOTEffect.ApplyDOT("Napalm", enemy, Interval, Damage, Interval * 10, 1, ExplosionPrefab);
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (BossNapalm)
            return;

        // Exit stops the effect on any collider that has a DOTEffect, whether or not it is tagged
        // "enemy".
        DOTEffect dotEffect = coll.GetComponent<DOTEffect>();

        if(dotEffect != null)
            dotEffect.StopDOT();
    }

    public void CloudLoaded()
    {
        if (OnCloudLoaded != null) OnCloudLoaded();
    }
}
