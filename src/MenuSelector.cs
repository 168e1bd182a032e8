/*
 * Drives the main menu screens. Start plays the menu music and opens either the gun factory
 * (upgrades or weapons tab) or the main menu, according to static Navigation flags, and Escape
 * backs out one level at a time. Each screen change also moves EventSystem selection to that
 * screen's default item for controller navigation.
 */
using UnityEngine;
using Assets.Props.Init;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class MenuSelector : MonoBehaviour {
    public MenuSimplePositioner GunFactory;
    public GunFactoryMenu GunFacMenu;
    public ConfirmBox ConfirmBox;
    public Navigation Navigation;
    public GameObject GunFacDefaultNavigationItem;
    public GameObject MainMenuDefaultNavigationItem;

    public static MenuSelector Instance
	{
		get; 
		private set;
	}

    #region Unity
    private void Awake() {
        // Set in Awake so other scripts can reach this menu through the static Instance.
        Instance = this;
    }
    private void Start() {
		AudioController.Play ("Menu");
		// global:: is needed because the Navigation field shadows the Navigation type and its
		// static flags.
		if(global::Navigation.LoadGunFactoryOnMenuLoad)
		{
			ShowUpgradesNow();
		}
		else if(global::Navigation.LoadWeaponsOnMenuLoad)
		{
			ShowWeaponsNow();
		}
		else
		{
			ShowMainMenu();
		}
    }
    public void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape refuses an open confirm box first, then leaves the gun factory, and only from
            // the main menu asks to quit.
            if (ConfirmBox.gameObject.activeSelf) {
                ConfirmBox.Refuse();
            } else {
                if (GunFactory.IsVisible) {
                    ShowMainMenu();
                } else {
                    AskQuit();
                }               
            }
        }
    }
    #endregion

    private void HideAll() {
        GunFactory.Hide();
    }

    /// <summary>
    /// Works like ShowGunFactory but snaps into place without the slide animation.
    /// </summary>
    private void ShowGunFactoryNow()
    {
        Stats.Instance.AddGunFacOpened();
        GunFactory.ShowNow();
        EventSystem.current.SetSelectedGameObject(GunFacDefaultNavigationItem);
    }

    public void ShowGunFactory() {
        Stats.Instance.AddGunFacOpened();
        GunFactory.Show();
        EventSystem.current.SetSelectedGameObject(GunFacDefaultNavigationItem);
    }

    private void ShowUpgradesNow()
    {
        ShowGunFactoryNow();
        GunFacMenu.GoToUpgradesMenu(now: true);
    }

    private void ShowWeaponsNow()
    {
        ShowGunFactoryNow();
        GunFacMenu.GoToWeaponsMenu(now: true);
    }


    public void ShowMainMenu() {
        HideAll();
        EventSystem.current.SetSelectedGameObject(MainMenuDefaultNavigationItem);
    }

    public void AskQuit() {
        ConfirmBox.PromptYesNo = string.Format("Leave the battlefield?");

        ConfirmBox.OnConfirm += () => Navigation.Quit();

        ConfirmBox.gameObject.SetActive(true);
    }
}
