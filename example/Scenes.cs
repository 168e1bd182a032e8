using Assets.Props.Init;
using UnityEngine;
using UnityEngine.UI;

// The scenes Navigation loads, as the engine's assets would hold them: only the objects and the
// serialized fields the scripts look up. Art is a blank sprite.
public static class Scenes
{
    public const string Loading = "loading";
    public const string Tutorial = "chapter0";

    public static void RegisterAll()
    {
        Host.RegisterScene(Loading, BuildLoading);
        Host.RegisterScene(Tutorial, BuildChapter0);
        Host.RegisterScene(Navigation.N_Menu, BuildMainMenu);
        Host.RegisterScene(Navigation.N_Game, BuildGame);
    }

    // The first scene: the game's services on one object that SoundToggle keeps across scenes,
    // the loader and one thing it waits for.
    public static void BuildLoading()
    {
        var services = new GameObject("Services");
        var mode = services.AddComponent<GameMode>();
        mode.ParamTargetGroup = GameMode.TargetGroups.Mobile;
        mode.ParamVersion = GameMode.Versions.Full;
        services.AddComponent<AudioController>();
        services.AddComponent<Navigation>();
        services.AddComponent<Stats>();
        services.AddComponent<SoundToggle>();
        new GameObject("Loader").AddComponent<GameLoader>();
        new GameObject("Splash").AddComponent<WaitForMe>();
    }

    // The tutorial's prompts: two boxes, each a character icon and a text under an animator.
    public static TutorialPanel BuildTutorialPanel()
    {
        var panel = new GameObject("TutorialPanel").AddComponent<TutorialPanel>();
        panel.TopBoxPrompt = Child(Child(panel.gameObject, "TopBox").AddComponent<Animator>().gameObject, "Prompt").AddComponent<Text>();
        panel.TopBoxCharacterIcon = Child(panel.TopBoxPrompt.transform.parent.gameObject, "Icon").AddComponent<Image>();
        panel.CenterBoxPrompt = Child(Child(panel.gameObject, "CenterBox").AddComponent<Animator>().gameObject, "Prompt").AddComponent<Text>();
        panel.CenterBoxCharacterIcon = Child(panel.CenterBoxPrompt.transform.parent.gameObject, "Icon").AddComponent<Image>();
        panel.GirlSprite = new Sprite("girl");
        panel.BigMacSprite = new Sprite("bigmac");
        panel.AchievementSprite = new Sprite("achievement");
        return panel;
    }

    // A step of a chain, inactive unless it is the first; the chain is linked with NextStep.
    public static TutorialStep BuildStep(TutorialPanel panel, string text, bool first)
    {
        var step = new GameObject("Step " + text).AddComponent<TutorialStep>();
        step.TutoPanel = panel;
        step.TextToSay = text;
        step.Character = TutorialPanel.Characters.GIRL;
        step.WhichPanel = TutorialPanel.Panels.TopBox;
        step.gameObject.SetActive(first);
        return step;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    public static void BuildChapter0()
    {
    }

    public static void BuildMainMenu()
    {
    }

    public static void BuildGame()
    {
    }
}
