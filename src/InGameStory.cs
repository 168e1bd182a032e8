/*
 * Extends Story for a level being played. On Start it reads the story file, loads ship upgrades,
 * equips the selected big gun and special ability, and turns off narration. It keeps the best
 * medal for each level id in Progression when a level is completed, and adds recycled metal to the
 * saved total when a game ends. It finds level entries by their levelfile.
 */
using UnityEngine;
using System;
using Boomlagoon.JSON;
using Assets.Props.Player;

public class InGameStory : Story
{

    /// <summary>
    /// Set in Awake, so other scripts should read it only after this object has woken.
    /// </summary>
    public static InGameStory Instance { get; private set;}

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    new void Start()
    {
        base.Start();
        ReadStoryFile();
        PreparePlayer();
        Story.DisableNarration();
    }

    private static void PreparePlayer()
    {
        SpaceShipUpgrades.LoadUpgrades();
        SpaceShip.Instance.EquipWeapons(ABigGun.SelectedBigGun, ASpecialAbility.SelectedSpecialAbility);
    }

    public void CurrentLevelCompleted()
    {
        LevelSelector.Completion medal = Story.MedalForLevel();

        JSONObject currentLevelJSON = _findCurrentLevel();
        // A null result means this level has no medal recorded yet.
        JSONValue medalProgression = Progression[currentLevelJSON["id"].Str];
        if (medalProgression == null)
        {
            Progression.Add(currentLevelJSON["id"].Str, medal.ToString());
        }
        else
        {
            LevelSelector.Completion medalCompletion = LevelSelector.Parse(medalProgression.Str);
            // The stored medal is replaced only when the new one ranks higher in Completion's
            // order, so a worse run never lowers the record.
            if (medal > medalCompletion)
            {
                medalProgression.Str = medal.ToString();
            }
        }

        Save();
    }

    public static int MetalForMedal(LevelSelector.Completion medal)
    {
        switch(medal)
        {
            case (LevelSelector.Completion.INCOMPLETE): return 0;
            case (LevelSelector.Completion.BRONZE) : return 5;
            case (LevelSelector.Completion.SILVER) : return 10;
            case (LevelSelector.Completion.GOLD) : return 20;
        }

        // Any value other than the four listed medals also gives 0.
        return 0;
    }

    public void GameEnded()
    {
        MetalAvailable += Recycler.MetalRecycled;
        Save();
    }

    public bool IsBossLevel(string levelfile)
    {
        foreach(JSONValue level in Levels)
        {
            if (level.Obj["levelfile"].Str != levelfile) continue;
            // Only the first entry with this levelfile is checked, and a missing boss key means
            // the level is not a boss level.
            return (level.Obj.ContainsKey("boss") && level.Obj["boss"].Boolean);
        }

        return false;
    }

    JSONObject _findCurrentLevel()
    {
        string levelfile = LevelSelector.SelectedLevel;
        foreach (JSONValue level in Levels)
        {
            if (level.Obj["levelfile"].Str != levelfile) continue;
            return level.Obj;
        }

        // Returns null when the selected level has no entry in Levels.
        return null;
    }
    
}
