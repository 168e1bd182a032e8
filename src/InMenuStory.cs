/*
 * Sets up the story in the menu. It prepares one wall-selection dot per wall, with its level
 * panel, completion figure and new-wall arrow. It tracks the chosen wall and level through toggle
 * groups and panel animators. It also handles purchases and bulk unlock or lock actions, each of
 * which writes into Progression and then calls Save. Awake runs the base setup before registering
 * the static instance. Start runs Restart (base start, story file read, wall unselected) before
 * the dots are prepared.
 */
using System;
using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class InMenuStory : Story
{
	public WallSelector[] Dots;
	[HideInInspector]
	public int ActiveLevel = 0;
	[HideInInspector]
	public string ActiveWall;
	public ToggleGroup LevelToggles;
	public ToggleGroup WallToggles;
	public Animator LevelPanelAnimator;
	public Animator DefendButtonAnimator;

    public delegate void ItemBoughtEvent(string itemName);
    public event ItemBoughtEvent OnItemBought;
    public static InMenuStory Instance { get; private set; }

	protected void Awake()
	{
		base.Awake();
		
		Instance = this;
    }

    protected void Start()
    {
        Restart();
		PrepareWallSelectionDots();
    }

	public void Restart()
	{
		base.Start();
		ReadStoryFile();
		UnselectWall();
	}

	private void PrepareWallSelectionDots()
	{
		foreach (WallSelector wallSelection in Dots)
		{
			PrepareDot(wallSelection);
		}
	}

	private void PrepareDot(WallSelector dot)
	{
		// Null entries in Dots are skipped.
		if (dot == null) return;

		dot.OnWallSelected += WallSelected;

		IOrderedEnumerable<JSONValue> orderedLevelsForWall = GetOrderedLevelsForWall(dot.name);
		// A wall with no levels has both its panel and its dot hidden, and the rest of the setup
		// is skipped. Its selection handler is still attached.
		if (!orderedLevelsForWall.Any())
		{
			dot.LevelSelectionPanel.gameObject.SetActive(false);
			dot.gameObject.SetActive(false);
			return;
		}

		JSONObject level = orderedLevelsForWall.First().Obj;

		// If the wall's first ordered level is locked, the dot is hidden but still fully
		// configured below.
		if (!IsLevelUnlocked(level))
		{
			dot.gameObject.SetActive(false);
		}

		var nbLevels = orderedLevelsForWall.Count();
		var nbDone = 0;
		foreach (JSONValue levelObj in orderedLevelsForWall)
		{
			var completion = LevelCompletion(levelObj.Obj);
			// Counts every level whose completion is anything other than INCOMPLETE. For example,
			// 3 levels with one bronze give nbDone 1, so there is no new-wall arrow and the
			// percentage is based on 1 of 3.
			nbDone += (completion != LevelSelector.Completion.INCOMPLETE) ? 1 : 0;
		}

		bool newWall = nbDone == 0;
		dot.NewWallArrow.SetActive(newWall);

		dot.SetCompletionPercentage(nbDone, nbLevels);
		dot.LevelSelectionPanel.CreateSelection(orderedLevelsForWall, this);
		dot.Scene = Navigation.N_Game;
		dot.Init();
	}

	public void LevelSelected(int levelId)
	{
		// The level id is kept only while some level toggle is on. Otherwise the previous
		// ActiveLevel stays.
		if (LevelToggles.AnyTogglesOn())
		{
			ActiveLevel = levelId;
		}
	}

	public void WallSelected(string wallName, bool selected)
	{
		// The selected argument is not used; the state of the toggle group decides whether a wall
		// is shown or cleared.
		if (WallToggles.AnyTogglesOn())
		{
			LevelPanelAnimator.SetBool("Visible", true);
			ActiveWall = wallName;
			DefendButtonAnimator.SetBool("Visible", true);
		}
		else
		{
			UnselectWall();
		}
	}

	public void UnselectWall()
	{
		ActiveWall = string.Empty;
		LevelPanelAnimator.SetBool("Visible", false);
		DefendButtonAnimator.SetBool("Visible", false);
	}

	/// <summary>
	/// Returns false for an unknown item or too little metal, and changes nothing in that case. On
	/// success it deducts the price, advances the item, saves, and then raises OnItemBought.
	/// </summary>
	public bool Buy(string itemName, double price)
	{
		JSONObject foundItem = FindItemNamed(itemName);
		if (foundItem == null)
		{
			return false;
		}
		if (MetalAvailable < price)
		{
			return false;
		}
		BuyItem(foundItem, price);
		if (OnItemBought != null)
		{
			OnItemBought(itemName);
		}
		
		return true;
	}
	
	private void BuyItem(JSONObject item, double price)
	{
		MetalAvailable -= price;
	    // The first purchase adds an entry of 0, which the increment turns into 1. Later purchases
	    // only increment it.
	    if (!IsUnlocked(item))
	    {
	        Progression.Add(item["id"].Str, 0);
	    }
	    ProgressForItem(item).Number++;
		Save();
	}

	public void UnlockAllLevels()
	{
		foreach (JSONValue level in Levels)
		{
			Progression.Add(level.Obj["id"].Str, LevelSelector.Completion.GOLD.ToString());
		}
		Save();
	}

	public void UnlockAllGuns()
	{
		foreach (JSONValue gun in BigGuns)
		{
			Progression.Add(gun.Obj["id"].Str, 2);
		}
		Save();
	}

    public void UnlockAllSa()
    {
        foreach (JSONValue sa in SpecialAbilities)
        {
            Progression.Add(sa.Obj["id"].Str, 3);
        }
        Save();
    }

	public void UnlockMaxUpgrades()
	{
		foreach (var pair in Upgrades)
		{
			var upgradeId = pair.Value.Obj["id"].Str;
			var prices = pair.Value.Obj["prices"];

			int priceCount = prices.Array.Count();
			// Sets each upgrade to its last price index. For example, 4 prices give 3. Upgrades
			// with a single price are left alone.
			if (priceCount-1 > 0)
			{
				Progression.Add(upgradeId, priceCount - 1);
			}

		}
		Save();
	}

	public void UnlockAllUpgrades(int level)
	{
		foreach (var pair in Upgrades)
		{
			var upgradeId = pair.Value.Obj["id"].Str;
			var prices = pair.Value.Obj["prices"];

			int priceCount = prices.Array.Count();
			// A level from 0 up is used directly as the price index. A negative level counts back
			// from the end as priceCount + level − 1. For example, with 4 prices, −1 gives 2 and
			// −4 gives −1, which is skipped.
			if (level >= 0 && level < priceCount)
			{
				Progression.Add(upgradeId, level);
				Debug.Log("Setting " + pair + " to " + level);

			}
			else if (level < 0 && priceCount + level-1 >= 0)
			{
				Progression.Add(upgradeId, (priceCount + level-1));
				Debug.Log("Setting " + pair + " to " + (priceCount + level-1));
			}
		}
		Save();
	}

	public void LockAllUpgrades()
	{
		foreach (var pair in Upgrades)
		{
			var upgradeId = pair.Value.Obj["id"].Str;
			if (Progression.Any(p => p.Key == upgradeId))
			{
				Progression.Remove(upgradeId);
			}
		}
		Save();
	}

	public void LockAll()
	{
		ASpecialAbility.SelectedSpecialAbility = ASpecialAbility.SpecialAbilities.NOTHING;
		ABigGun.SelectedBigGun = ABigGun.BigGunType.NOTHING;
		// Progression is replaced by just the two zeroed counters, after the selected gun and
		// ability are cleared.
		Progression = new JSONObject {{"metalCollected", 0}, {"enemiesKilled", 0}};
		Save();
	}

	public void CheatCurrentLevelCompletion(LevelSelector.Completion completion)
	{
		// The last match wins.
		var levelFile = LevelSelector.SelectedLevel;
		JSONObject matchingLevel = null;
		foreach (JSONValue level in Levels)
		{
			if (level.Obj["levelfile"].Str == levelFile)
			{
				matchingLevel = level.Obj;
			}
		}
		if (matchingLevel == null) return;
		// An existing entry has its string replaced in place; otherwise a new entry is added.
		var progressValue = Progression[matchingLevel["id"].Str];
		if (progressValue == null)
		{
			Progression.Add(matchingLevel["id"].Str, completion.ToString());
		}
		else
		{
			progressValue.Str = completion.ToString();
		}
		Save();
	}
}
