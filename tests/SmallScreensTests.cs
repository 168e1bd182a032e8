/*
 * Checks small menu and settings components, each in its own Host.Build scene: the sound toggle
 * and its saved mute choice across a restart, the debug icon, platform tinting and store icon, the
 * loading bar, a counting label, variable labels, an image row, an activator and the all-gold
 * image. Values are set directly on the components. They are then read back from Text, Image and
 * GameObject state, either at once or after a step or a run of frames.
 */
using System.IO;
using System.Linq;
using Assets.Props.Init;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallScreensTests : GameTest
{
    [Fact]
    public void Settings_SoundToggleKeepsTheMuteChoiceForTheNextRun()
    {
        Toggle toggle = null;
        Host.Build(() =>
        {
            new GameObject("Audio").AddComponent<AudioController>();
            toggle = new GameObject("SoundToggle", typeof(Toggle)).GetComponent<Toggle>();
            // The first scene wires SetMute to the toggle by hand. Turning the toggle on mutes
            // sound and also disables music.
            toggle.onValueChanged.AddListener(toggle.gameObject.AddComponent<SoundToggle>().SetMute);
        });
        Host.Step();
        Assert.False(toggle.isOn); // sound on by default
        toggle.isOn = true;
        Assert.True(AudioController.IsSoundMuted);
        Assert.False(AudioController.IsMusicEnabled);
        // Save writes the mute choice, and Restart keeps saved data while the objects go.
        PlayerPrefs.Save();

        Restart();
        // The static audio state is reset by hand, so the mute seen after the build can only come
        // from the saved choice.
        AudioController.MuteSound(false);
        AudioController.EnableMusic(true);
        Host.Build(() =>
        {
            new GameObject("Audio").AddComponent<AudioController>();
            toggle = new GameObject("SoundToggle", typeof(Toggle), typeof(SoundToggle)).GetComponent<Toggle>();
        });
        Assert.True(AudioController.IsSoundMuted); // applied on waking
        Host.Step();
        Assert.True(toggle.isOn);
        toggle.GetComponent<SoundToggle>().SetMute(false);
        Assert.False(AudioController.IsSoundMuted);
        Assert.True(AudioController.IsMusicEnabled);
    }

    [Fact]
    public void Settings_DebugIconTargetTintAndPlatformIcon()
    {
        // An empty cheat file is enough for the debug icon to fill to 1.
        File.WriteAllText(GameMode.CheatFile(), "");
        Image debugIcon = null, platformIcon = null;
        Selectable pcButton = null, mobileButton = null;
        Host.Build(() =>
        {
            new GameObject("GameMode").AddComponent<GameMode>().ParamTargetGroup = GameMode.TargetGroups.PCConsole;
            debugIcon = new GameObject("DebugIcon", typeof(Image), typeof(ShowDebugIcon)).GetComponent<Image>();
            debugIcon.fillAmount = 0.5f;
            pcButton = Button("PC", GameMode.TargetGroups.PCConsole);
            mobileButton = Button("Mobile", GameMode.TargetGroups.Mobile);
            platformIcon = new GameObject("Store", typeof(Image)).GetComponent<Image>();
            var icon = platformIcon.gameObject.AddComponent<AndroidIPhoneIcon>();
            icon.AndroidSprite = new Sprite("android");
            icon.IphoneSprite = new Sprite("iphone");
        });
        Host.Step();
        Assert.Equal(1, debugIcon.fillAmount); // the debug file is there
        // Clicking the icon turns debug mode off.
        debugIcon.GetComponent<ShowDebugIcon>().Click();
        Assert.False(GameMode.IsDebugMode);
        // Both buttons start as SpriteSwap, and only the one whose IfTargetIs matches the
        // PCConsole target group switches to ColorTint.
        Assert.Equal(Selectable.Transition.ColorTint, pcButton.transition);
        Assert.Equal(Selectable.Transition.SpriteSwap, mobileButton.transition);
        Assert.Equal("android", platformIcon.sprite.name);
    }

    private static Selectable Button(string name, GameMode.TargetGroups target)
    {
        var button = new GameObject(name).AddComponent<Button>();
        button.transition = Selectable.Transition.SpriteSwap;
        button.gameObject.AddComponent<TintTransitionFeature>().IfTargetIs = target;
        return button;
    }

    [Fact]
    public void SmallScreens_LoadingBarCountingLabelAndShownVariable()
    {
        LoadingBar bar = null;
        IncreaseNumberLabel counter = null;
        Text fps = null, fpsAndKey = null;
        Host.Build(() =>
        {
            bar = new GameObject("LoadingBar").AddComponent<LoadingBar>();
            bar.ImageToFill = new GameObject("Fill").AddComponent<Image>();
            bar.LoadingText = new GameObject("Text").AddComponent<Text>();

            counter = new GameObject("Counter", typeof(Text)).AddComponent<IncreaseNumberLabel>();
            counter.ToValue = 500;
            counter.WaitBeforeStart = 1;
            counter.TransitionTime = 2;

            var tracker = new GameObject("Fps").AddComponent<FPSTracker>();
            fps = new GameObject("FpsLabel").AddComponent<Text>();
            var show = fps.gameObject.AddComponent<ShowVariable>();
            show.Target = tracker.gameObject;
            show.Format = "{0} FPS";
            show.VariableNames = new[] { "AverageFps" };
            // A name every component has, and a field left null on the second component.
            tracker.gameObject.AddComponent<OneTime>();
            fpsAndKey = new GameObject("FpsAndKeyLabel").AddComponent<Text>();
            show = fpsAndKey.gameObject.AddComponent<ShowVariable>();
            show.Target = tracker.gameObject;
            show.Format = "{0}: {1} FPS, key '{2}'";
            show.VariableNames = new[] { "name", "AverageFps", "TutorialKey" };
        });

        bar.NumberOfSteps = 4;
        bar.StepsDone = 1;
        // 1 step of 4 gives 0.25, and 6 steps of 4 cap at a full bar of 1.
        Assert.Equal(0.25f, bar.ImageToFill.fillAmount);
        Assert.Equal("Downloading update 1/4", bar.LoadingText.text);
        bar.StepsDone = 6;
        Assert.Equal(1, bar.ImageToFill.fillAmount);

        Text count = counter.GetComponent<Text>();
        // At 2 s the count is 1 s into its 2 s transition, about half of 500, and the range allows
        // for frame steps. By 3.5 s it has reached 500.
        Host.RunFor(0.9f);
        Assert.Equal("0", count.text); // waits first
        Host.RunFor(1.1f);
        Assert.InRange(int.Parse(count.text), 240, 260);
        Host.RunFor(1.5f);
        Assert.Equal("500", count.text);
        counter.Restart();
        Host.Step();
        Assert.Equal("0", count.text);
        Assert.Equal("50 FPS", fps.text);
        // "name" reads the GameObject's name, Fps. TutorialKey is null on the OneTime component
        // and formats as an empty string.
        Assert.Equal("Fps: 50 FPS, key ''", fpsAndKey.text);
    }

    [Fact]
    public void SmallScreens_ImageRowAndActivateWhen()
    {
        ImageRow row = null;
        Toggle toggle = null;
        GameObject panel = null;
        Host.Build(() =>
        {
            row = new GameObject("Row").AddComponent<ImageRow>();
            row.ImageContainers = Enumerable.Range(0, 3).Select(i => new GameObject("Slot" + i).AddComponent<Image>()).ToArray();
            toggle = new GameObject("Toggle").AddComponent<Toggle>();
            toggle.isOn = true;
            panel = new GameObject("Panel");
            toggle.onValueChanged.AddListener(panel.AddComponent<ActivateWhen>().ReallyActivate);
            panel.SetActive(false);
        });

        row.SetImages(new[] { new Sprite("gold"), new Sprite("silver"), new Sprite("bronze") }, false);
        // Two sprites after three: the third slot is hidden and its sprite cleared.
        row.SetImages(new[] { new Sprite("gold"), new Sprite("silver") }, false);
        Assert.Equal(new[] { true, true, false }, row.ImageContainers.Select(i => i.gameObject.activeSelf));
        Assert.Null(row.ImageContainers[2].sprite);
        row.SetImages(new[] { new Sprite("gold") }, true); // shown later, after a fade-in
        Assert.All(row.ImageContainers, i => Assert.False(i.gameObject.activeSelf));

        toggle.isOn = false;
        // ReallyActivate shows the panel for a false value too.
        Assert.True(panel.activeSelf); // whatever the value
    }

    [Fact]
    public void SmallScreens_AllGoldImageShowsOnceEveryLevelHasGold()
    {
        Image image = null;
        Host.Build(() =>
        {
            image = new GameObject("AllGold", typeof(Image), typeof(AllGoldImageActivator)).GetComponent<Image>();
            Scenes.BuildMainMenu();
        });
        var story = Object.FindObjectOfType<InMenuStory>();
        Host.Step();
        Assert.False(image.enabled);
        // The image stays off until the menu story unlocks all levels and restarts.
        story.UnlockAllLevels();
        story.Restart();
        Assert.True(image.enabled);
    }
}
