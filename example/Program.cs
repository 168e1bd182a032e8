using System;
using System.IO;
using System.Linq;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part for two runs of the game: the first goes through the tutorial, the
// second starts from the saved progress. It builds the scenes, runs the frames and plays the player.
public static class Program
{
    public static void Main()
    {
        Application.DataPath = Path.Combine(Path.GetTempPath(), "shooter-example-" + Guid.NewGuid().ToString("N"));
        SceneManager.sceneLoaded += (scene, mode) => Say("scene loaded: " + scene.name);
        for (int run = 1; run <= 2; run++)
        {
            Say("run " + run);
            Host.Restart();
            Scenes.RegisterAll();
            SceneManager.LoadScene(Scenes.Loading);
            Host.RunUntil(() => Host.CurrentScene != Scenes.Loading && Host.CurrentScene != "", 500);
            if (Host.CurrentScene == Navigation.N_Tutorial) PlayTutorial();
            if (!Host.RunUntil(() => Host.CurrentScene == Navigation.N_Menu, 500)) break;
            Host.Step(2);
            Say("menu: wall " + WallSelector.SelectedWall + ", level " + LevelSelector.SelectedLevel + ", metal " + Story.Instance.MetalAvailable);
            if (run == 1) PlayLevel();
        }
        foreach (string error in Host.Errors.Distinct()) Say("error: " + error);
        Directory.Delete(Application.DataPath, true);
    }

    // The player does what the tutorial's prompts say until the way to the menu shows.
    static void PlayTutorial()
    {
        Host.Step();
        var prompt = UnityEngine.Object.FindObjectOfType<TutorialPanel>().TopBoxPrompt;
        string said = null;
        Host.RunUntil(() =>
        {
            if (prompt.text != said) Say("tutorial: " + (said = prompt.text));
            if (said.StartsWith("Drag")) Touch(2);
            if (said.StartsWith("Hold")) Input.PressButton("Fire");
            if (said.StartsWith("Dock")) { Input.ReleaseButton("Fire"); Touch(-5); }
            return GameObject.Find("ToMenu") != null;
        }, 3000);
        Input.SetMouseButton(0, false, Vector3.zero);
        Say("tutorial done: " + PlayerPrefs.HasKey("TUTO_FIRST_TIME"));
        Click("ToMenu");
    }

    // The player follows the nearest enemy and fires; out of ammo, or once the waves are over, it
    // docks and, once the scraps have landed, tilts the device to vacuum them. The end screen's
    // crates are vacuumed too.
    static void PlayLevel()
    {
        int kills = 0, second = 0, coming = 0;
        YAMGEnemiesSpawn.OnEnemyCreated += enemy => coming++;
        Click("Defend");
        Host.RunUntil(() => Host.CurrentScene == Navigation.N_Game, 10);
        bool ended = false;
        WinOrLossController.OnGameEnded += () => ended = true;
        Host.Step();
        var ship = SpaceShip.Instance;
        Say("level " + LevelSelector.SelectedLevel + ": waves of " + coming + " enemies until " + YAMGEnemiesSpawn.Instance.TotalTime + " s, ammo " + ship.Recycler.Ammo);
        Enemy.OnEnemyKilled += () => kills++;
        EndGameUI end = null;
        Host.RunUntil(() =>
        {
            var enemy = Enemy.GetAllLivingEnemies().OrderBy(e => e.transform.position.x).FirstOrDefault();
            bool reload = ship.Recycler.Ammo == 0 || (enemy == null && AGarbage.AllGarbages.Count > 0) || end != null;
            Touch(reload ? -5 : enemy != null ? enemy.transform.position.y : 0);
            if (reload || enemy == null) Input.ReleaseButton("Fire"); else if (!Input.GetButton("Fire")) Input.PressButton("Fire");
            bool landed = AGarbage.AllGarbages.All(g => Mathf.Abs(g.transform.position.y - ship.ReloadZone) < 0.01f);
            Input.acceleration = ship.IsConnected && landed ? new Vector3(1, 0, 0) : new Vector3(0, -1, 0);
            // A twin's deploy clip tells it once it is deployed.
            foreach (var animator in UnityEngine.Object.FindObjectsOfType<Animator>())
                if (animator.ConsumeTrigger("Deploy")) animator.SendMessage("Deployed");
            if (end == null && (int)Time.time > second && (second = (int)Time.time) % 5 == 0)
                Say(second + " s: " + Enemy.NbEnemiesAlive + " enemies in, kills " + kills + ", ammo " + ship.Recycler.Ammo + ", wall " + MainBase.Instance.Health + ", scraps " + AGarbage.AllGarbages.Count);
            if (ended && end == null)
            {
                Say("level ended: " + (MainBase.Instance.Health > 0 ? "won" : "lost") + ", kills " + kills + ", medal " + Story.MedalForLevel() + ", metal " + Story.Instance.MetalAvailable);
                end = UnityEngine.Object.FindObjectOfType<EndGameUI>();
            }
            // The end screen counts the medal, bonuses and marks; a tap turns them into crates.
            if (end != null && end.SkipOnClickButton != null && end.MedalCounter.Done && end.IGBCounter.Done && end.MarksCounter.Done && end.MarksDescrCounter.Done)
                Click("Skip");
            return end != null && end.ButtonPanel.activeSelf;
        }, 20000);
        Say("progress saved: level " + LevelSelector.SelectedLevel + " " + Story.Instance.LevelCompletion(Story.Instance.FindLevel(LevelSelector.SelectedLevel)) + ", metal " + Story.Instance.MetalAvailable);
        Click("Menu");
        Host.Step();
    }

    static void Touch(float worldY)
    {
        Input.SetMouseButton(0, true, Camera.main.WorldToScreenPoint(new Vector3(0, worldY, 0)));
    }

    static void Click(string button)
    {
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
    }

    static void Say(string what)
    {
        Console.WriteLine("> " + what);
    }
}
