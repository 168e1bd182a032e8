using System.IO;
using Assets.Props.Init;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    // The loading scene goes to the first tutorial on a first run, to the menu later.
    [Fact]
    public void Start()
    {
        for (int run = 1; run <= 2; run++)
        {
            Host.RegisterScene(global::Navigation.N_Tutorial, () => { });
            Host.RegisterScene(global::Navigation.N_Menu, () => { });
            Host.Build(Scenes.BuildLoading);
            Assert.Equal(run == 2, GameMode.IsDebugMode);
            Assert.True(Host.RunUntil(() => Host.CurrentScene != "", 10));
            Assert.Equal(run == 1 ? global::Navigation.N_Tutorial : global::Navigation.N_Menu, Host.CurrentScene);
            Assert.Empty(Host.Errors);
            PlayerPrefs.SetInt("TUTO_FIRST_TIME", 1); // what the tutorial's last step saves
            PlayerPrefs.Save();
            File.WriteAllText(GameMode.CheatFile(), "");
            Restart();
        }
    }

    // Menu, game, gun factory, weapons, tutorial, quit; the flags read once; stats saved
    // and reset on the game scene.
    [Fact]
    public void Navigation()
    {
        Story.DisableNarration(); // a narration due from another test's level, which a restart does not clear
        foreach (string scene in new[] { global::Navigation.N_Tutorial, global::Navigation.N_Menu, global::Navigation.N_Game })
            Host.RegisterScene(scene, () =>
            {
                if (scene == global::Navigation.N_Menu) Scenes.BuildMainMenu(); else Scenes.BuildNavigation();
                new GameObject("Links").AddComponent<NavigationLink>();
                var narration = new GameObject("Narration");
                narration.AddComponent<Image>();
                narration.AddComponent<NextImage>().NextSprites = new[] { new Sprite("page 2") };
            });
        Host.Build(Scenes.BuildLoading);
        Assert.True(Host.RunUntil(() => Host.CurrentScene == global::Navigation.N_Tutorial, 10));
        NavigationLink Link() => Object.FindObjectOfType<NavigationLink>();
        void Go(System.Action load, string scene)
        {
            load();
            Assert.True(global::Navigation.Instance.LoadingUI.activeSelf);
            Host.Step();
            Assert.Equal(scene, Host.CurrentScene);
        }
        // The menu opens at once on the screen asked for, the flags read once.
        void Opens(System.Func<GunFactoryMenu, Toggle> tab)
        {
            Assert.Empty(Host.Errors);
            Assert.Equal(tab != null, MenuSelector.Instance.GunFactory.IsVisible);
            if (tab != null) Assert.True(tab(GunFactoryMenu.Instance).isOn);
            Assert.False(global::Navigation.LoadGunFactoryOnMenuLoad || global::Navigation.LoadWeaponsOnMenuLoad);
        }

        Stats.Instance.AddKill(Enemy.EnemiesTypes.Moskito);
        Go(Link().LoadGunFactory, global::Navigation.N_Menu);
        Assert.Equal(1, Stats.Instance.GetKillCount(true)); // a game's stats stay until the game scene
        Opens(factory => factory.UpgradesToggle);
        Go(global::Navigation.Instance.LoadWeapons, global::Navigation.N_Menu);
        Opens(factory => factory.WeaponsToggle);
        Go(global::Navigation.Instance.LoadTutorial, global::Navigation.N_Tutorial);

        global::Navigation.LoadWeaponsOnMenuLoad = true;
        var narration = Object.FindObjectOfType<NextImage>();
        narration.Next();
        Assert.Equal("page 2", narration.GetComponent<Image>().sprite.name);
        Go(narration.Next, global::Navigation.N_Menu); // after the last image: the screen asked for
        Opens(factory => factory.WeaponsToggle);

        global::Navigation.LoadGunFactoryOnMenuLoad = true;
        Time.timeScale = 0;
        Go(Link().LoadMenu, global::Navigation.N_Menu);
        Opens(null);
        Assert.Equal(1, Time.timeScale);

        Go(Link().LoadGame, global::Navigation.N_Game);
        Assert.Equal(0, Stats.Instance.GetKillCount(true));
        global::Navigation.LoadWeaponsOnMenuLoad = true;
        global::Navigation.Instance.Quit();
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
        Restart();
        Host.Build(Scenes.BuildLoading);
        Assert.Equal(1, Stats.Instance.GetKillCount(false)); // saved on the way
        Assert.True(global::Navigation.LoadWeaponsOnMenuLoad); // saved by Quit
    }

    // A chain steps in and out on its conditions, skips a done step, runs its work steps.
    [Fact]
    public void TutorialSteps()
    {
        for (int run = 1; run <= 2; run++)
        {
            TutorialPanel panel = null;
            TutorialStep move = null, bigGun = null, last = null;
            GameObject arrow = null, menuButton = null, hint = null;
            Host.Build(() =>
            {
                new GameObject("Ship").AddComponent<SpaceShip>().enabled = false; // undocked, no big gun
                panel = Scenes.BuildTutorialPanel();
                move = Scenes.BuildStep(panel, "Move", true);
                move.StepKey = "TUTO_MOVE";
                move.StepOutOnCondition = true;
                move.gameObject.AddComponent<WaitForDisconnected>().SendStepOut = true;
                arrow = move.ActivateWhenSteppingIn = new GameObject("Arrow");
                bigGun = move.NextStep = Scenes.BuildStep(panel, "Big gun", false);
                bigGun.gameObject.AddComponent<RequireBigGun>();
                last = bigGun.NextStep = Scenes.BuildStep(panel, "Well done", false);
                last.StepInOnCondition = true;
                last.FadeIn = true; // not on a first step: the panel fades only once started
                var wait = last.gameObject.AddComponent<WaitTime>();
                wait.TimeToWait = 1;
                wait.SendStepInVerified = true;
                menuButton = new GameObject("Menu");
                menuButton.SetActive(false);
                last.gameObject.AddComponent<ActivateObject>().Target = menuButton;
                hint = new GameObject("Hint");
                hint.AddComponent<OneTime>().TutorialKey = "TUTO_HINT";
            });
            Assert.True(hint.activeSelf == (run == 1));
            if (run == 1)
            {
                Assert.Equal("Move", panel.TopBoxPrompt.text);
                Assert.Same(panel.GirlSprite, panel.TopBoxCharacterIcon.sprite);
                Assert.True(arrow.activeSelf);
                Host.Step(2);
                Assert.False(arrow.activeSelf); // stepped out on WaitForDisconnected
                Assert.Equal(1, PlayerPrefs.GetInt("TUTO_MOVE"));
            }
            Assert.False(move.gameObject.activeSelf);
            Assert.False(bigGun.gameObject.activeSelf); // no big gun: skipped
            Assert.True(last.gameObject.activeSelf);
            Host.RunFor(0.9f);
            Assert.False(menuButton.activeSelf); // waits for its condition
            Host.RunFor(0.2f);
            Assert.Equal("Well done", panel.TopBoxPrompt.text);
            Assert.True(menuButton.activeSelf);
            Assert.True(panel.TopBoxPrompt.GetComponentInParent<Animator>().GetBool("Visible"));
            Assert.True(last.gameObject.activeSelf); // the last step stays
            Assert.Empty(Host.Errors);
            PlayerPrefs.Save();
            Restart();
        }

        // A step waiting for the scraps to be recycled hears each reload once.
        EngineTests.MessageProbe probe = null;
        Host.Build(() =>
        {
            ShipScene.Build();
            probe = new GameObject("Recycle", typeof(WaitForScrapsRecycled)).AddComponent<EngineTests.MessageProbe>();
        });
        Host.RunFor(1);
        Recycler.Instance.Reload(1);
        Assert.Equal(1, probe.StepOuts);
    }
}
