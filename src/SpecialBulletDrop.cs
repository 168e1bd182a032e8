/*
 * Schedules ammo trucks that carry bullet crates. Awake keys the inspector crate settings by
 * bullet type. When the story loads, each entry's level, rounds and chance are read from its
 * upgrade data, periodic evaluation starts and an empty-ammo handler is attached to the recycler.
 * Each evaluation either drops the just-bought bullet or rolls every crate's chance, then repeats
 * after EvaluationPeriod. Each drop waits, spawns a truck and parents the crate under it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.MonoBehaviours.Props.GameSystem;
using Boomlagoon.JSON;
using UnityEngine;
using Random = UnityEngine.Random;

public class SpecialBulletDrop : MonoBehaviour
{
    public enum Types { None, AcidBullet, ExplosiveBullet, PiercingBullet, DumDumBullet }

    public bool ForceDrop;
    public BulletPool.BulletType ForceDropType;

    [Serializable]
    public class CrateInfo
    {
        public string BulletName;
        public BulletPool.BulletType BulletType;
        public GameObject CratePrefab;
        public float Chance;

        public int Level { get; set; }
        public int Rounds { get; set; }
    }
    public GameObject TruckPrefab;

    public CrateInfo[] CrateInfosArray;
    public IDictionary<BulletPool.BulletType, CrateInfo> CrateInfos;

    public float EvaluationPeriod;

    public static string JustBoughtBullet
    {
        // Reading clears the stored name, so a bought bullet is handed out by one read only.
        get
        {
            string value = PlayerPrefs.GetString("JustBoughtBullet", string.Empty);
            JustBoughtBullet = string.Empty;
            return value;
        }
        set { PlayerPrefs.SetString("JustBoughtBullet", value); }
    }

    public static SpecialBulletDrop Instance { get; private set; }

    private void Update()
    {
        if (!ForceDrop) return;

        // Cleared first so the inspector toggle spawns a single truck at once; ForceDropType must
        // be a key of CrateInfos.
        ForceDrop = false;
        StartCoroutine(DoDrop(CrateInfos[ForceDropType], 0f));
    }

    private void Awake()
    {
        Instance = this;

        CrateInfos = new Dictionary<BulletPool.BulletType, CrateInfo>();
        // Add throws on a repeated BulletType, so each type may appear only once in
        // CrateInfosArray.
        foreach (CrateInfo info in CrateInfosArray)
            CrateInfos.Add(info.BulletType, info);

        Story.OnStoryLoaded += StoryLoaded;
    }

    private void StoryLoaded(JSONObject s)
    {
        foreach (CrateInfo crateInfo in CrateInfos.Values)
        {
            JSONObject bullet = Story.Instance.Upgrades[crateInfo.BulletName].Obj;
            JSONValue val = Story.Instance.ProgressForItem(bullet);

            // Level is 0 when the story has no progress for the item. It indexes the rounds and
            // chance arrays, so those need an entry per level.
            crateInfo.Level = 0;
            if (val != null)
                crateInfo.Level = (int)val.Number;
            crateInfo.Rounds = (int)bullet["rounds"].Array[crateInfo.Level].Number;
            // Overwrites the Chance set in the inspector.
            crateInfo.Chance = (float) bullet["chance"].Array[crateInfo.Level].Number;
        }

        StartCoroutine(DoEvaluateDrop());

        Recycler.Instance.OnAmmoEmpty += GiveAmmoIfEmpty;
    }

    void OnDestroy()
    {
        Story.OnStoryLoaded -= StoryLoaded;
    }

    private void GiveAmmoIfEmpty()
    {
        // Skips when more than 10 garbage objects exist; otherwise a regular crate arrives after 2
        // seconds and a recheck runs in 10 seconds.
        if (AGarbage.AllGarbages.Count > 10)
            return;

        StartCoroutine(DoDrop(CrateInfos[BulletPool.BulletType.Regular], 2f));
        Invoke("GiveAnotherAmmoTruckBecauseThePlayerMissedIt", 10f);
    }

    private void GiveAnotherAmmoTruckBecauseThePlayerMissedIt()
    {
        // Retries only while ammo is still exactly zero, so trucks keep coming every 10 seconds
        // until ammo is picked up or garbage exceeds 10.
        if (Recycler.Instance.Ammo == 0)
            GiveAmmoIfEmpty();
    }

    private IEnumerator DoEvaluateDrop()
    {
        string justBoughtBullet = JustBoughtBullet;

        if (!string.IsNullOrEmpty(justBoughtBullet))
        {
            // A name with no matching crate drops nothing. In this branch the random rolls are
            // skipped for the period.
            CrateInfo crate = CrateInfos.FirstOrDefault(x => x.Value.BulletName == justBoughtBullet).Value;
            if (crate != null)
                Drop(crate);
        }
        else
        {
            int totalLevels = CrateInfos.Sum(x => x.Value.Level);
            // With every level at 0 the coroutine ends without rescheduling, so random drops stop
            // unless a later story load starts it again.
            if (totalLevels == 0)
                yield break;

            foreach (CrateInfo crateInfo in CrateInfos.Values)
            {
                // Each crate rolls independently, so one period can schedule several trucks; a
                // Chance of 0.25 drops in about one period out of four.
                if (Random.value >= crateInfo.Chance)
                    continue;

                Drop(crateInfo);
            }
        }

        yield return new WaitForSeconds(EvaluationPeriod);
        // Restarts as a fresh coroutine instead of looping.
        StartCoroutine(DoEvaluateDrop());
    }

    private void Drop(CrateInfo crateInfo)
    {
        // A random delay within the period spreads drops over time.
        float time = Random.value * EvaluationPeriod;
        StartCoroutine(DoDrop(crateInfo, time));
    }

    private IEnumerator DoDrop(CrateInfo crateInfo, float time)
    {
        yield return new WaitForSeconds(time);

        GameObject go = Instantiate(TruckPrefab);
        GameObject crate = Instantiate(crateInfo.CratePrefab);
        // Rounds from the story level override the value on the crate prefab.
        crate.GetComponent<BulletCrate>().Rounds = crateInfo.Rounds;

        // Needs Sprite/CrateAnchor children in the truck prefab.
        crate.transform.parent = go.transform.FindChild("Sprite").FindChild("CrateAnchor");
        crate.transform.localPosition = Vector2.zero;

        // Stats record the BulletType set on the crate prefab, not the CrateInfo key.
        Stats.Instance.AddTruckGenerated(crate.GetComponent<BulletCrate>().BulletType);
    }
}
