/*
 * Singleton detail panel for the selected upgrade, filled by UpgradeDot through ShowUpgrade or
 * ShowMaxedUpgrade. Buy and Upgrade then use the stored name, cost and callback to open the
 * confirm box. That box shows either a close-only prompt when metal is short or a yes/no prompt
 * whose confirm handler makes the purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UpgradesPanel : MonoBehaviour
{
	public GameObject 	DescriptionPanel;
	public Text 		Name;
	public Text 		Description;
	public Image 		Icon;
	public Text 		Level;
	public Text 		Cost;
	public Image        MetalIcon;
	public Button       BuyButton;
	public Button       UpgradeButton;

	private GameObject  _currentNavigationItem;
	private string _name;
	private string _fullName;
	private int _cost;

	public ConfirmBox ConfirmBox;

	private Action _onBuyOrUpgrade;

	public static UpgradesPanel Instance { get;  private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		DescriptionPanel.SetActive( false );
		ConfirmBox.gameObject.SetActive(false);
	}

	public void ShowUpgrade(GameObject navigationItem, string name, string fullName, string description, Sprite icon, int level, int cost, Action onBuyOrUpgrade)
	{
		_onBuyOrUpgrade = onBuyOrUpgrade;
		_currentNavigationItem = navigationItem;
		_name = name;
		_fullName = fullName;
		_cost = cost;
		DescriptionPanel.SetActive( true );
		Name.text = fullName;
		Description.text = description;
		Icon.sprite = icon;
		// Shows the level the purchase will reach, e.g. level 0 shows "LVL 1".
		Level.text = string.Format("LVL {0}", level + 1);
		Cost.text = string.Format("{0}", cost);
		MetalIcon.gameObject.SetActive(true);
		UpgradeButton.gameObject.SetActive(true);
		BuyButton.gameObject.SetActive(true);
		// An unbought item offers only Buy; an owned one offers only Upgrade.
		if (level == 0)
		{
			UpgradeButton.gameObject.SetActive(false);
		}
		else
		{
			BuyButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Leaves _cost, _onBuyOrUpgrade and _currentNavigationItem as they were, since both buttons
	/// are hidden.
	/// </summary>
	public void ShowMaxedUpgrade(string name, string fullName, string description, Sprite icon)
	{
		_name = name;
		_fullName = fullName;
		DescriptionPanel.SetActive(true);
		Name.text = fullName;
		Description.text = description;
		Icon.sprite = icon;
		Level.text = string.Format("LVL MAX");
		Cost.text = string.Format("");
		MetalIcon.gameObject.SetActive(false);
		UpgradeButton.gameObject.SetActive(false);
		BuyButton.gameObject.SetActive(false);
	}

	/* inspector */
	public void Buy()
	{
		// Focus returns to the entry that opened the panel when the box closes.
		ConfirmBox.NavigationItemOnClose = _currentNavigationItem;
		if(InMenuStory.Instance.MetalAvailable < _cost)
		{
			AudioController.Play("menu_no_buy");
			ConfirmBox.PromptCloseOnly = string.Format("{0} is not made for poor people", _fullName);
			ConfirmBox.gameObject.SetActive(true);
		}
		else
		{
			// The prompt is set before subscribing, which also shows the Yes/No buttons;
			// ConfirmBox drops the handler after any answer, so handlers do not pile up.
			ConfirmBox.PromptYesNo = string.Format("Do you want to unlock {0} for {1} ?", _fullName, _cost);
			ConfirmBox.OnConfirm += () => 
			{ 
				if(InMenuStory.Instance.Buy(_name, _cost))
				{
					AudioController.Play("MENU_Upgrade FINAL_mono");
					// The refresh callback runs only when InMenuStory.Buy returns true.
					_onBuyOrUpgrade();
				}
			};

			ConfirmBox.gameObject.SetActive(true);
		}
	}

	/* inspector */
	public void Upgrade()
	{
		ConfirmBox.NavigationItemOnClose = _currentNavigationItem;
		if(InMenuStory.Instance.MetalAvailable < _cost)
		{
			AudioController.Play("menu_no_buy");
			ConfirmBox.PromptCloseOnly = string.Format("{0} is not made for poor people", _fullName);
			ConfirmBox.gameObject.SetActive(true);
		}
		else
		{
			ConfirmBox.PromptYesNo = string.Format("Do you want to upgrade {0} for {1} ?", _fullName, _cost);
			ConfirmBox.OnConfirm += () => 
			{ 
				if(InMenuStory.Instance.Buy(_name, _cost))
				{
					AudioController.Play("MENU_Upgrade FINAL_mono");
				}
				// Unlike Buy, the callback runs whether or not InMenuStory.Buy returns true.
				_onBuyOrUpgrade();
			};

			ConfirmBox.gameObject.SetActive(true);
		}
	}
}
