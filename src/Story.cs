using System.IO;
using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The game's content (levels, weapons, upgrades) and the player's progression in it.
/// The content ships with the game (Data/story.json); the progression, the metal, the premium
/// recycler and the narrations seen are kept in PlayerPrefs.
/// </summary>
public class Story : MonoBehaviour
{
    private const string StoryFile = "story.json";

    public delegate void StoryLoadedEvent(JSONObject story);
    public static event StoryLoadedEvent OnStoryLoaded;

    public static Story Instance { get; private set; }

    /// <summary>
    /// Narration scene to show on the way back to the menu; empty when there is none.
    /// </summary>
    public static string NarrationScene { get; private set; } = string.Empty;

    public JSONArray Levels { get; private set; }
    public JSONArray BigGuns { get; private set; }
    public JSONArray SpecialAbilities { get; private set; }
    public JSONObject Upgrades { get; private set; }
    public JSONObject Progression { get; protected set; }

    public double MetalAvailable { get; set; }
    public bool HasPremiumRecycler { get; set; }
    public bool StoryLoaded { get; private set; }

    protected void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The story counts as loaded again only once ReadStoryFile has run.
    /// </summary>
    protected void Start()
    {
        StoryLoaded = false;
    }

    protected void ReadStoryFile()
    {
        JSONObject story;
        using (var reader = new StreamReader(typeof(Story).Assembly.GetManifestResourceStream(StoryFile)))
        {
            story = JSONObject.Parse(reader.ReadToEnd());
        }
        Levels = story["Levels"].Array;
        BigGuns = story["BigGuns"].Array;
        SpecialAbilities = story["SpecialAbilities"].Array;
        Upgrades = story["Upgrades"].Obj;

        Progression = JSONObject.Parse(PlayerPrefs.GetString("Progression", "{}"));
        MetalAvailable = PlayerPrefs.GetFloat("MetalAvailable", 0);
        HasPremiumRecycler = PlayerPrefs.GetInt("HasPremiumRecycler", 0) == 1;

        StoryLoaded = true;
        if (OnStoryLoaded != null)
        {
            OnStoryLoaded(story);
        }
    }

    /// <summary>
    /// Writes the progression to disk. Once the level being played has a medal, its narration
    /// (if any) is due on the way back to the menu.
    /// </summary>
    public void Save()
    {
        JSONObject level = FindLevel(LevelSelector.SelectedLevel);
        if (level != null && level.ContainsKey("narration") && LevelCompletion(level) != LevelSelector.Completion.INCOMPLETE)
        {
            NarrationScene = level["narration"].Str;
        }

        PlayerPrefs.SetString("Progression", Progression.ToString());
        PlayerPrefs.SetFloat("MetalAvailable", (float)MetalAvailable);
        PlayerPrefs.SetInt("HasPremiumRecycler", HasPremiumRecycler ? 1 : 0);
        PlayerPrefs.Save();
    }

    #region Narration
    public static void DisableNarration()
    {
        NarrationScene = string.Empty;
    }

    public bool HasSeenNarration(string narrationScene)
    {
        return PlayerPrefs.GetInt("Narration." + narrationScene, 0) == 1;
    }

    public void SetNarrationDone(string narrationScene)
    {
        PlayerPrefs.SetInt("Narration." + narrationScene, 1);
        PlayerPrefs.Save();
        DisableNarration();
    }
    #endregion

    #region Items
    /// <summary>
    /// Looks for the item whose "text" matches in the upgrades, the big guns and the special
    /// abilities; null when there is none.
    /// </summary>
    public JSONObject FindItemNamed(string text)
    {
        var items = Upgrades.Select(pair => pair.Value).Concat(BigGuns).Concat(SpecialAbilities);
        JSONValue found = items.FirstOrDefault(item => item.Obj["text"].Str == text);
        return found != null ? found.Obj : null;
    }

    /// <summary>
    /// The price of the next level: prices[i] buys level i, so prices[0] (the level everyone has)
    /// is never asked. Null when the item is unknown or at its top level.
    /// </summary>
    public double? FindPriceForItem(string itemName)
    {
        JSONObject item = FindItemNamed(itemName);
        if (item == null) return null;

        JSONValue progress = ProgressForItem(item);
        int nextLevel = (progress != null ? (int)progress.Number : 0) + 1;
        JSONArray prices = item["prices"].Array;
        if (nextLevel >= prices.Length) return null;

        return prices[nextLevel].Number;
    }

    /// <summary>
    /// The level bought, or null when the item was never bought.
    /// </summary>
    public JSONValue ProgressForItem(JSONObject item)
    {
        return Progression[item["id"].Str];
    }

    public bool IsUnlocked(JSONObject item)
    {
        JSONValue progress = ProgressForItem(item);
        return progress != null && progress.Number > 0;
    }

    public bool IsMaxLevel(string itemName)
    {
        return FindPriceForItem(itemName) == null;
    }

    /// <summary>
    /// Any upgrade, or any weapon already won, whose next level the metal covers.
    /// </summary>
    public bool CanBuyAnything()
    {
        return CanBuyAnyUpgrade() || BigGuns.Concat(SpecialAbilities).Any(weapon => IsUnlocked(weapon.Obj) && CanBuy(weapon.Obj));
    }

    public bool CanBuyAnyUpgrade()
    {
        return Upgrades.Any(pair => CanBuy(pair.Value.Obj));
    }

    private bool CanBuy(JSONObject item)
    {
        double? price = FindPriceForItem(item["text"].Str);
        return price != null && price <= MetalAvailable;
    }
    #endregion

    #region Levels
    public JSONObject FindLevel(string levelFile)
    {
        JSONValue level = Levels.FirstOrDefault(l => l.Obj["levelfile"].Str == levelFile);
        return level != null ? level.Obj : null;
    }

    /// <summary>
    /// The level after the selected one in the story's order; null after the last one.
    /// </summary>
    public JSONObject FindNextLevel()
    {
        JSONValue next = Levels.SkipWhile(l => l.Obj["levelfile"].Str != LevelSelector.SelectedLevel).Skip(1).FirstOrDefault();
        return next != null ? next.Obj : null;
    }

    public IOrderedEnumerable<JSONValue> GetOrderedLevelsForWall(string wallName)
    {
        return Levels.Where(l => l.Obj["wall"].Str == wallName).OrderBy(l => l.Obj["day"].Number);
    }

    /// <summary>
    /// A level is open once every boss level before it in the story has a medal.
    /// </summary>
    public bool IsLevelUnlocked(JSONValue level)
    {
        return Levels.TakeWhile(l => l.Obj["id"].Str != level.Obj["id"].Str)
            .Where(l => l.Obj.ContainsKey("boss") && l.Obj["boss"].Boolean)
            .All(boss => LevelCompletion(boss.Obj) != LevelSelector.Completion.INCOMPLETE);
    }

    public LevelSelector.Completion LevelCompletion(JSONObject level)
    {
        JSONValue medal = Progression[level["id"].Str];
        return medal != null ? LevelSelector.Parse(medal.Str) : LevelSelector.Completion.INCOMPLETE;
    }

    /// <summary>
    /// The medal of the level just played, from the wall's health left (0-100): none when the
    /// wall fell, bronze below 50, silver below 80, gold above.
    /// </summary>
    public static LevelSelector.Completion MedalForLevel()
    {
        float health = MainBase.FinalBaseHealth;
        if (health <= 0) return LevelSelector.Completion.INCOMPLETE;
        if (health < 50) return LevelSelector.Completion.BRONZE;
        if (health < 80) return LevelSelector.Completion.SILVER;
        return LevelSelector.Completion.GOLD;
    }

    public bool HasCompletedAllLevels()
    {
        return Levels.All(l => LevelCompletion(l.Obj) != LevelSelector.Completion.INCOMPLETE);
    }

    public bool HasAllGold()
    {
        return Levels.All(l => LevelCompletion(l.Obj) == LevelSelector.Completion.GOLD);
    }
    #endregion
}
