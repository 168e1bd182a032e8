using Assets.Props.Init;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

/// <summary>
/// Represents one wall entry whose toggle reflects and writes the selected wall, scene and
/// background texture name in PlayerPrefs, so the choice outlives the scene. Selecting shows the
/// level panel with the wall's name; deselecting hides it. Either change notifies OnWallSelected. A
/// separate call fills a completion gauge.
/// </summary>
public class WallSelector : MonoBehaviour
{
    public delegate void WallSelectedEvent(string levelName, bool selected);
    public WallSelectedEvent OnWallSelected;

    public Texture2D LevelBackground;

    public GameObject NewWallArrow;

    [HideInInspector]
    public string Scene;

    public LevelSelectionPanel LevelSelectionPanel;

    public static string SelectedWall
    {
        get
        {
            // With nothing stored, the default name depends on the game version.
            return PlayerPrefs.GetString("SelectedWall",
                                         GameMode.Version == GameMode.Versions.LightAubonne2016 ? "MAIN GATE" : "MAIN WALL");
        }
        set { PlayerPrefs.SetString("SelectedWall", value); }
    }

    public static string LevelBackgroundTexture
    {
        get { return PlayerPrefs.GetString("LevelBackgroundTexture", String.Empty); }
        set { PlayerPrefs.SetString("LevelBackgroundTexture", value); }
    }

    public static string SelectedScene
    {
        get { return PlayerPrefs.GetString("SelectedScene", String.Empty); }
        set { PlayerPrefs.SetString("SelectedScene", value); }
    }

    public Toggle LeToggle;
    public Image WallImage;
    public Image CompletionGauge;

    // Use this for initialization
    public void Init ()
    {
        // The toggle is on only for the wall whose object name matches the stored selection.
        LeToggle.isOn = SelectedWall == name;
    }

    public void OnSelectionChanged()
    {
        var selected = LeToggle.isOn;
        // The panel follows the toggle, so deselecting hides it.
        LevelSelectionPanel.gameObject.SetActive(selected);
        if (selected)
        {
            SelectedWall = name;
            SelectedScene = Scene;
            // Only the texture's name is stored, not the texture.
            LevelBackgroundTexture = LevelBackground.name;
            LevelSelectionPanel.UpdateText(name);
        }
        if (OnWallSelected != null)
        {
            // Listeners hear both selection and deselection, with the wall's object name.
            OnWallSelected(gameObject.name, selected);
        }
    }

    public void SetCompletionPercentage(float current, float total)
    {
        // Divides by total - 1, so current equal to total - 1 fills the gauge: with total 11,
        // current 5 gives 0.5 and current 10 gives 1.
        CompletionGauge.fillAmount = current / (total - 1);
        // A nearly full gauge is held at 0.9 so it does not look complete: 0.95 shows as 0.9,
        // while 1 stays 1.
        if (CompletionGauge.fillAmount > 0.9f && CompletionGauge.fillAmount < 0.999f)
        {
            CompletionGauge.fillAmount = 0.9f;
        }
    }
}
