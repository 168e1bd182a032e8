/*
 * Shows a notification icon when something can be bought, re-checked every frame once the story is
 * loaded. The level decides the check: anything at all, any upgrade (only for the list named
 * "Upgrade"), or one item's price against available metal.
 */
using UnityEngine;

public class ItemAvailable : MonoBehaviour
{
	public enum Level { Root, List, Item };
	public Level NotificationLevel;
	public string ItemName;
	public GameObject NotificationIcon;

	private void Awake()
	{
		NotificationIcon.SetActive(false);
	}

	private void Update()
	{
		if(!Story.Instance.StoryLoaded)
		{
			return;
		}

		var available = false;

		switch(NotificationLevel)
		{
		case Level.Root:
			available = Story.Instance.CanBuyAnything();
			break;
		case Level.List:
			if(ItemName == "Upgrade")
			{
				available = Story.Instance.CanBuyAnyUpgrade();
			}
			break;
		case Level.Item:
			// A null price means no price was found, and the icon stays off.
			var price = Story.Instance.FindPriceForItem(ItemName);
			if(price != null)
			{
				available = price != null && price <= Story.Instance.MetalAvailable;
			}
			break;
		}

		if(NotificationIcon)
		{
			NotificationIcon.SetActive(available);
		}

	}
}
