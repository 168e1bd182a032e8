using System.IO;
using Assets.Props.Init;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    // Job 1: the loading scene goes to the first tutorial on a first run, to the menu later.
    [Fact]
    public void Start()
    {
        for (int run = 1; run <= 2; run++)
        {
            Host.RegisterScene(Scenes.Tutorial, () => { });
            Host.RegisterScene(Navigation.N_Menu, () => { });
            Host.Build(Scenes.BuildLoading);
            Assert.Equal(run == 2, GameMode.IsDebugMode);
            Assert.True(Host.RunUntil(() => Host.CurrentScene != "", 10));
            Assert.Equal(run == 1 ? Scenes.Tutorial : Navigation.N_Menu, Host.CurrentScene);
            Assert.Empty(Host.Errors);
            PlayerPrefs.SetInt("TUTO_FIRST_TIME", 1); // what the tutorial's last step saves
            PlayerPrefs.Save();
            File.WriteAllText(GameMode.CheatFile(), "");
            Restart();
        }
    }

    // Job 17: a chain steps in and out on its conditions, skips a done step, runs its work steps.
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
    }
}
