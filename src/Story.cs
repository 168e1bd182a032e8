using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The game's content (levels, weapons, upgrades) and the player's progression in it.
/// </summary>
public class Story : MonoBehaviour
{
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

    protected void Start()
    {
    }

    protected void ReadStoryFile()
    {
    }

    public void Save()
    {
    }

    #region Narration
    public static void DisableNarration()
    {
    }

    public bool HasSeenNarration(string narrationScene)
    {
        return false;
    }

    public void SetNarrationDone(string narrationScene)
    {
    }
    #endregion

    #region Items
    public JSONObject FindItemNamed(string text)
    {
        return null;
    }

    public double? FindPriceForItem(string itemName)
    {
        return null;
    }

    public JSONValue ProgressForItem(JSONObject item)
    {
        return null;
    }

    public bool IsUnlocked(JSONObject item)
    {
        return false;
    }

    public bool IsMaxLevel(string itemName)
    {
        return false;
    }

    public bool CanBuyAnything()
    {
        return false;
    }

    public bool CanBuyAnyUpgrade()
    {
        return false;
    }
    #endregion

    #region Levels
    public JSONObject FindLevel(string levelFile)
    {
        return null;
    }

    public JSONObject FindNextLevel()
    {
        return null;
    }

    public IOrderedEnumerable<JSONValue> GetOrderedLevelsForWall(string wallName)
    {
        return null;
    }

    public bool IsLevelUnlocked(JSONValue level)
    {
        return false;
    }

    public LevelSelector.Completion LevelCompletion(JSONObject level)
    {
        return LevelSelector.Completion.INCOMPLETE;
    }

    public static LevelSelector.Completion MedalForLevel()
    {
        return LevelSelector.Completion.INCOMPLETE;
    }

    public bool HasCompletedAllLevels()
    {
        return false;
    }

    public bool HasAllGold()
    {
        return false;
    }
    #endregion
}
