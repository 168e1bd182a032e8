/*
 * One upgrade entry in the shop. After each story load it reads its level and next price from the
 * story and broadcasts completion progress to its children. When selected, it fills the upgrades
 * panel with either a buy/upgrade offer or a maxed view. After a purchase, it reloads and shows
 * itself again so the panel reflects the new level and cost.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boomlagoon.JSON;

public class UpgradeDot : MonoBehaviour
{
	public string FullName;
	public string Description;
	public Sprite Icon;

	private int _level;
	private int _cost;

	private void Awake()
	{
		Story.OnStoryLoaded += StoryLoaded;
	}

	private void OnDestroy()
	{
		Story.OnStoryLoaded -= StoryLoaded;
	}

	void StoryLoaded(JSONObject json)
	{
		Reload();
	}

	private void Reload()
	{
		var item = Story.Instance.FindItemNamed(name);
		var progress = Story.Instance.ProgressForItem(item);

		if(progress == null)
		{
			_level = 0;
		}
		else
		{
			// No recorded progress means level 0, which the panel shows as not yet bought.
			_level = (int) progress.Number;
		}

		var price = Story.Instance.FindPriceForItem(name);
		// A missing price gives cost 0, which ValueChanged treats as maxed.
		_cost = price != null ? (int) price : 0;

		// The number of prices sets the total steps, e.g. 3 prices at level 1 gives progress 1 of
		// 3.
		var size = item["prices"].Array.Length;
		BroadcastMessage("SetupCompletion", new CompletionJauge.Progress(){Current = _level, Total = size}, SendMessageOptions.DontRequireReceiver);
	}

	public void ValueChanged(bool isOn)
	{
		if(!isOn) return;
		if(_cost > 0)
		{
			UpgradesPanel.Instance.ShowUpgrade( gameObject, name, FullName, Description, Icon,_level, _cost, () => 
			{
				// This check runs before Reload, so _level still holds the level from before the
				// purchase; a first purchase of an item whose name ends in "Bullet" is recorded.
				if(_level == 0 && name.EndsWith("Bullet")) 
				{
					SpecialBulletDrop.JustBoughtBullet = name;
				}

				if(Story.Instance.StoryLoaded)
				{
					Reload();
				}
				// Re-shows the panel with the refreshed level and cost, or the maxed view if no
				// price is left.
				ValueChanged(true);
			});
		}
		else
		{
			UpgradesPanel.Instance.ShowMaxedUpgrade(name, FullName, Description, Icon);
		}
	}

	/* Inspector */
	public void SelectBuyOrUpgrade()
	{
		// Only on PC/console, where focus moves to the visible action button.
		if (Assets.Props.Init.GameMode.Target == Assets.Props.Init.GameMode.TargetGroups.Mobile)
		{
			return;
		}

		if(UpgradesPanel.Instance.BuyButton.IsActive())
		{
			UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(UpgradesPanel.Instance.BuyButton.gameObject);
		}
		else if(UpgradesPanel.Instance.UpgradeButton.IsActive())
		{
			Debug.Log(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
			UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(UpgradesPanel.Instance.UpgradeButton.gameObject);
		}
	}
}
