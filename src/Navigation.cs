/*
 * Switches scenes for the game through one registered instance. Every load goes through LoadLevel,
 * which shows a loading UI, saves prefs and stats, and resets the time scale. It may also swap the
 * menu for a narration scene not yet seen. A scene-loaded hook resets temporary stats whenever the
 * game scene opens. Two flags kept in PlayerPrefs tell the menu scene whether to open the gun
 * factory or the weapons view. Reading a flag clears it, so it acts only once.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Navigation : MonoBehaviour
{
    public static readonly string N_Game = "game";
    public static readonly string N_Menu = "main_menu";
    public static readonly string N_GunFactory = "openmenu_gunfactory";
    public static readonly string N_Tutorial = "chapter0";
    public static readonly string N_Weapons = "openmenu_weapons";
    public GameObject LoadingUI;
    /// <summary>
    /// Set in Awake, so the last Navigation to wake is the one used.
    /// </summary>
    public static Navigation Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        SceneManager.sceneLoaded += OnLevelLoaded;
    }

    private void OnDestroy()
    {
        // The hook is removed so a destroyed instance is not called on later scene loads.
        SceneManager.sceneLoaded -= OnLevelLoaded;
    }

    public void OnLevelLoaded(Scene scene, LoadSceneMode mode)
    {
        if(scene.name == N_Game)
        {
            Debug.Log("RESET TEMP STATS");
            Stats.Instance.ResetTempStats();
        }
    }

    public void LoadGameLevel()
    {
        LoadLevel(N_Game);
    }

    public void Play()
    {
        LoadGameLevel();
    }

    public void LoadTutorial()
    {
        LoadLevel(N_Tutorial);
    }

    public void LoadMenu()
    {
        // Both flags are cleared so a plain menu load opens neither view.
        LoadGunFactoryOnMenuLoad = false;
        LoadWeaponsOnMenuLoad = false;
        LoadLevel(N_Menu);
    }

    public void LoadWeapons()
    {
        LoadWeaponsOnMenuLoad = true;
        LoadGunFactoryOnMenuLoad = false;
        LoadLevel(N_Menu);
    }

    public void LoadGunFactory()
    {
        LoadGunFactoryOnMenuLoad = true;
        LoadWeaponsOnMenuLoad = false;
        LoadLevel(N_Menu);
    }

    public void LoadLevel(string levelName)
    {
        // Uses the registered instance's LoadingUI, so a call through any Navigation shows that
        // one.
        if(Instance.LoadingUI != null)
        {
            Instance.LoadingUI.SetActive(true);
        }
        PlayerPrefs.Save();
        // When going to the menu, an unseen narration scene is loaded in its place and marked as
        // done at once. In this way it plays only once, and never in the LightAubonne2016
        // version.
        if (Story.Instance != null && levelName == N_Menu && Story.NarrationScene != string.Empty && Story.Instance.HasSeenNarration(Story.NarrationScene) == false
            && Assets.Props.Init.GameMode.Version != Assets.Props.Init.GameMode.Versions.LightAubonne2016)
        {
            levelName = Story.NarrationScene;
            Story.Instance.SetNarrationDone(Story.NarrationScene);
        }
        Stats.Instance.Save();
        // Time scale carries over between scenes, so a paused game would otherwise start the next
        // scene frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(levelName);
    }

    public void Quit()
    {
        PlayerPrefs.Save();
        Application.Quit();
    }

    /// <summary>
    /// Backed by PlayerPrefs, so the value survives the scene change that LoadLevel performs.
    /// </summary>
    public static bool LoadGunFactoryOnMenuLoad
    {
        get
        {
            // Reading consumes the flag: it is stored back as 0, so only the first read after
            // LoadGunFactory returns true.
            var result = PlayerPrefs.GetInt(N_GunFactory, 0) == 1;
            LoadGunFactoryOnMenuLoad = false;
            return result;
        }
        set
        {
            PlayerPrefs.SetInt(N_GunFactory, value ? 1 : 0);
        }
    }

    public static bool LoadWeaponsOnMenuLoad
    {
        get
        {
            // Same one-shot read as the gun factory flag: the first read returns the stored value
            // and resets it to 0.
            var result = PlayerPrefs.GetInt(N_Weapons, 0) == 1;
            LoadWeaponsOnMenuLoad = false;
            return result;
        }
        set
        {
            PlayerPrefs.SetInt(N_Weapons, value ? 1 : 0);
        }
    }
}
