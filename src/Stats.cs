using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player statistics, kept both for the current game and for all time.
/// </summary>
public class Stats : MonoBehaviour
{
    public delegate void StatsUpdatedEvent(string statKey, int previousTotalValue, int newTotalValue, int previousGameValue, int newGameValue);
    public event StatsUpdatedEvent OnStatsUpdated;

    public static Stats Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void Save()
    {
    }

    public void ResetTempStats()
    {
    }

    #region Add
    public void AddAmmoCollected(int nb)
    {
    }

    public void AddBigGunCrateCollected()
    {
    }

    public void AddGreenCellDuplication()
    {
    }

    public void AddGunFacOpened()
    {
    }

    public void AddHiddenJellyfishKill()
    {
    }

    public void AddHit()
    {
    }

    public void AddInGameBonus(string bonusName)
    {
    }

    public void AddMark(string markName)
    {
    }

    public void AddMetal(int nb)
    {
    }

    public void AddMiss()
    {
    }

    public void AddShot()
    {
    }

    public void AddSpiderMamaPerfectKill()
    {
    }

    public void AddTilt()
    {
    }

    public void AddTruckCollected(BulletPool.BulletType type)
    {
    }

    public void AddTruckGenerated(BulletPool.BulletType type)
    {
    }

    public void AddZeroAmmo()
    {
    }
    #endregion

    #region Get
    public int GetAmmoCollected()
    {
        return 0;
    }

    public int GetBigGunCratesCollected()
    {
        return 0;
    }

    public int GetBulletShotCount()
    {
        return 0;
    }

    public int GetDamageCount()
    {
        return 0;
    }

    public int GetInGameBonusCount(string bonusName)
    {
        return 0;
    }

    /// <summary>
    /// inGameOnly: true for the current game, false for all time. The same holds for the other
    /// methods taking it.
    /// </summary>
    public Dictionary<string, int> GetAllInGameBonusCount(bool inGameOnly)
    {
        return new Dictionary<string, int>();
    }

    public int GetKillCount()
    {
        return 0;
    }

    public int GetKillCount(bool inGameOnly)
    {
        return 0;
    }

    public int GetKillCount(Enemy.EnemiesTypes type)
    {
        return 0;
    }

    public int GetMaxStreak()
    {
        return 0;
    }

    public int GetMetalCount(bool inGameOnly)
    {
        return 0;
    }

    public int GetSpecialAbilityCratesCollected()
    {
        return 0;
    }

    public int GetSpiderMamaPerfectCount()
    {
        return 0;
    }

    public int GetTiltsCount()
    {
        return 0;
    }

    public int GetTrucksCollectedCount()
    {
        return 0;
    }

    public int GetTrucksCollectedCount(BulletPool.BulletType type)
    {
        return 0;
    }

    public int GetTrucksGeneratedCount()
    {
        return 0;
    }

    public int GetWallDamage()
    {
        return 0;
    }

    public int GetZeroAmmo()
    {
        return 0;
    }
    #endregion
}
