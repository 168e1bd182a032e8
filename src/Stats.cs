/*
 * Every Add method feeds the private Add, which bumps the same key in both the all-time and the
 * current-game dictionaries and then raises OnStatsUpdated with the before and after values cut to
 * int. Awake fills the all-time dictionary from one JSON string in the prefs and hooks enemy
 * damage into the DamageDealt key, and Save writes that dictionary back whole. Most getters read
 * the current game, while the three methods taking inGameOnly may read the totals instead. The hit
 * streaks live only in fields beside the dictionaries and are never saved.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// Player statistics, kept both for the current game and for all time. One object lives through
/// the scenes; ResetTempStats starts a new game's counters, Save keeps the totals in the prefs for
/// the next run.
/// </summary>
public class Stats : MonoBehaviour
{
    /// <summary>
    /// Values arrive as truncated ints, so fractional damage can look smaller than it is: a total
    /// of 2.7 plus 0.9 becomes 3.6 and is reported as going from 2 to 3.
    /// </summary>
    public delegate void StatsUpdatedEvent(string statKey, int previousTotalValue, int newTotalValue, int previousGameValue, int newGameValue);
    /// <summary>
    /// Raised once per key changed, so AddKill, AddTruckCollected and AddTruckGenerated each raise
    /// it twice.
    /// </summary>
    public event StatsUpdatedEvent OnStatsUpdated;

    public static Stats Instance { get; private set; }

    private const string PrefsKey = "Stats";
    private const string IgbPrefix = "IGB_";

    private readonly Dictionary<string, float> _total = new Dictionary<string, float>();
    private readonly Dictionary<string, float> _game = new Dictionary<string, float>();
    private int _streak;
    private int _maxStreak;

    void Awake()
    {
        // Since DontDestroyOnLoad keeps the first one, any later Stats, such as one in a scene
        // loaded again, destroys itself before it loads prefs or subscribes.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // An absent prefs entry parses as the empty object "{}", which leaves the totals empty;
        // each saved number is narrowed from double to float.
        foreach (KeyValuePair<string, JSONValue> saved in JSONObject.Parse(PlayerPrefs.GetString(PrefsKey, "{}")))
            _total[saved.Key] = (float)saved.Value.Number;

        // Damage dealt is what the enemies report having absorbed.
        TakeHits.OnAnyEnemyTouched += OnEnemyTouched;
    }

    void OnDestroy()
    {
        // Only the kept instance subscribed in Awake, so only it unsubscribes.
        if (Instance == this)
            TakeHits.OnAnyEnemyTouched -= OnEnemyTouched;
    }

    /// <summary>
    /// Only the totals are written; current-game counts and streaks exist only in memory.
    /// </summary>
    public void Save()
    {
        var json = new JSONObject();
        foreach (KeyValuePair<string, float> total in _total)
            json.Add(total.Key, total.Value);
        PlayerPrefs.SetString(PrefsKey, json.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Totals are untouched; only the current game's counters and both streaks start over.
    /// </summary>
    public void ResetTempStats()
    {
        _game.Clear();
        _streak = 0;
        _maxStreak = 0;
    }

    /// <summary>
    /// A missing key starts at 0 in both dictionaries. Example: Add("Metal", 5) on a fresh key
    /// stores 5 in each and reports ("Metal", 0, 5, 0, 5).
    /// </summary>
    private void Add(string key, float amount)
    {
        float previousTotal = Count(_total, key);
        float previousGame = Count(_game, key);
        _total[key] = previousTotal + amount;
        _game[key] = previousGame + amount;

        if (OnStatsUpdated != null)
            OnStatsUpdated(key, (int)previousTotal, (int)_total[key], (int)previousGame, (int)_game[key]);
    }

    /// <summary>
    /// TryGetValue leaves value at 0 when the key is missing, so unknown keys read as 0 rather than
    /// throwing.
    /// </summary>
    private static float Count(Dictionary<string, float> counts, string key)
    {
        float value;
        counts.TryGetValue(key, out value);
        return value;
    }

    private int Game(string key)
    {
        return (int)Count(_game, key);
    }

    private int Get(string key, bool inGameOnly)
    {
        return (int)Count(inGameOnly ? _game : _total, key);
    }

    /// <summary>
    /// Only the damage is counted here; kills arrive through AddKill.
    /// </summary>
    private void OnEnemyTouched(float damage, bool wasKilled)
    {
        Add("DamageDealt", damage);
    }

    #region Add
    public void AddAmmoCollected(int nb)
    {
        Add("AmmoCollected", nb);
    }

    public void AddBigGunCrateCollected()
    {
        Add("BigGunCrates", 1);
    }

    public void AddSpecialAbilityCrateCollected()
    {
        Add("SpecialAbilityCrates", 1);
    }

    public void AddGreenCellDuplication()
    {
        Add("GreenCellDuplications", 1);
    }

    public void AddGunFacOpened()
    {
        Add("GunFacOpened", 1);
    }

    public void AddHiddenJellyfishKill()
    {
        Add("HiddenJellyfishKillsKey", 1);
    }

    /// <summary>
    /// The per-type key is the enum value's name followed by "Killed"; EnemiesKilled counts every
    /// type together.
    /// </summary>
    public void AddKill(Enemy.EnemiesTypes type)
    {
        Add(type + "Killed", 1);
        Add("EnemiesKilled", 1);
    }

    public void AddWallDamage(int damage)
    {
        Add("WallDamage", damage);
    }

    public void AddInGameBonus(string bonusName)
    {
        Add(IgbPrefix + bonusName, 1);
    }

    /// <summary>
    /// The streak counts hits since the last miss, and _maxStreak keeps its highest value since the
    /// last reset.
    /// </summary>
    public void AddHit()
    {
        Add("BulletHit", 1);
        _streak++;
        if (_streak > _maxStreak)
            _maxStreak = _streak;
    }

    public void AddMark(string markName)
    {
        Add("Mark_" + markName, 1);
    }

    public void AddMetal(int nb)
    {
        Add("Metal", nb);
    }

    public void AddMiss()
    {
        // A miss ends the running streak but leaves _maxStreak as it was.
        Add("BulletMiss", 1);
        _streak = 0;
    }

    public void AddShot()
    {
        Add("BulletShot", 1);
    }

    public void AddSpiderMamaPerfectKill()
    {
        Add("SpiderMamaPerfectKills", 1);
    }

    public void AddTilt()
    {
        Add("Tilts", 1);
    }

    public void AddTruckCollected(BulletPool.BulletType type)
    {
        Add("TrucksCollected", 1);
        Add("TrucksCollected_" + type, 1);
    }

    public void AddTruckGenerated(BulletPool.BulletType type)
    {
        Add("TrucksGenerated", 1);
        Add("TrucksGenerated_" + type, 1);
    }

    public void AddZeroAmmo()
    {
        Add("ZeroAmmo", 1);
    }
    #endregion

    #region Get
    // The getters without an inGameOnly argument read the current game, as the marks do.
    public int GetAmmoCollected()
    {
        return Game("AmmoCollected");
    }

    public int GetBigGunCratesCollected()
    {
        return Game("BigGunCrates");
    }

    public int GetBulletShotCount()
    {
        return Game("BulletShot");
    }

    public int GetDamageCount()
    {
        return Game("DamageDealt");
    }

    public int GetInGameBonusCount(string bonusName)
    {
        return Game(IgbPrefix + bonusName);
    }

    /// <summary>
    /// inGameOnly: true for the current game, false for all time. The same holds for the other
    /// methods taking it. The keys are the bonus names.
    /// </summary>
    public Dictionary<string, int> GetAllInGameBonusCount(bool inGameOnly)
    {
        var bonuses = new Dictionary<string, int>();
        // Keys are unique in the source dictionary and stay unique once the prefix is cut, so Add
        // meets no duplicate; a key "IGB_X" comes out as "X".
        foreach (KeyValuePair<string, float> count in inGameOnly ? _game : _total)
            if (count.Key.StartsWith(IgbPrefix))
                bonuses.Add(count.Key.Substring(IgbPrefix.Length), (int)count.Value);
        return bonuses;
    }

    public int GetKillCount()
    {
        return Game("EnemiesKilled");
    }

    public int GetKillCount(bool inGameOnly)
    {
        return Get("EnemiesKilled", inGameOnly);
    }

    public int GetKillCount(Enemy.EnemiesTypes type)
    {
        return Game(type + "Killed");
    }

    /// <summary>
    /// The longest run of hits without a miss in the current game.
    /// </summary>
    public int GetMaxStreak()
    {
        return _maxStreak;
    }

    public int GetMetalCount(bool inGameOnly)
    {
        return Get("Metal", inGameOnly);
    }

    public int GetSpecialAbilityCratesCollected()
    {
        return Game("SpecialAbilityCrates");
    }

    public int GetSpiderMamaPerfectCount()
    {
        return Game("SpiderMamaPerfectKills");
    }

    public int GetTiltsCount()
    {
        return Game("Tilts");
    }

    public int GetTrucksCollectedCount()
    {
        return Game("TrucksCollected");
    }

    public int GetTrucksCollectedCount(BulletPool.BulletType type)
    {
        return Game("TrucksCollected_" + type);
    }

    public int GetTrucksGeneratedCount()
    {
        return Game("TrucksGenerated");
    }

    public int GetWallDamage()
    {
        return Game("WallDamage");
    }

    public int GetZeroAmmo()
    {
        return Game("ZeroAmmo");
    }
    #endregion
}
