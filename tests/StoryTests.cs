/*
 * Tests the story and the menus that read it. It covers loading the shipped story and its level
 * files, buying and unlocking items and keeping them across Restart, level completion in the game
 * scene, the main menu's walls and icons, the gun factory panel, weapon equipping and the in-app
 * shop. Most tests build the main menu through Scenes.BuildMainMenu and use its InMenuStory;
 * LoadMenuStory does this and steps one frame so the story is loaded. Progress written before
 * Restart is checked by loading the menu again afterwards. Dispose unhooks the loaded-story
 * handler and destroys every object before the base cleanup.
 */
using System;
using System.Linq;
using Assets.Props.IAP;
using Assets.Props.Init;
using Assets.UI.MainMenu;
using Boomlagoon.JSON;
using Sdkbox;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The story and the menus: progression, main menu, gun factory, weapons, shop.
public class StoryTests : GameTest
{
    /// <summary>
    /// Holds the JSON passed to the last OnStoryLoaded event; it is set only while Loaded is
    /// subscribed.
    /// </summary>
    private JSONObject _loaded;

    private void Loaded(JSONObject story) { _loaded = story; }

    /// <summary>
    /// OnStoryLoaded is static, so the handler must come off first; otherwise it would keep this
    /// test object alive and be called by the next test's story.
    /// </summary>
    public override void Dispose()
    {
        Story.OnStoryLoaded -= Loaded;
        // Ends the scene with its messages, so the listeners of the static story event go with it.
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) UnityEngine.Object.Destroy(go);
        // Unity carries out Destroy at the end of a frame, so this Step is what actually removes
        // the objects.
        Host.Step();
        base.Dispose();
    }

    /// <summary>
    /// UI pieces need a RectTransform, so it is given at creation. SetParent with false keeps the
    /// local layout values instead of the world position.
    /// </summary>
    private static T Ui<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    private static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    // The example's main menu, its story loaded.
    private static InMenuStory LoadMenuStory()
    {
        // Building only creates the objects; the Step runs their start-up, which loads the story.
        Host.Build(Scenes.BuildMainMenu);
        Host.Step();
        return UnityEngine.Object.FindObjectOfType<InMenuStory>();
    }

    [Fact]
    public void StoryLoadsItsShippedDefinition()
    {
        Story.OnStoryLoaded += Loaded;
        InMenuStory story = LoadMenuStory();

        Assert.True(story.StoryLoaded);
        Assert.Same(story, Story.Instance);
        // The loaded event passes the same document the story read, so its Levels array matches
        // story.Levels in length.
        Assert.Equal(story.Levels.Length, _loaded["Levels"].Array.Length);
        Assert.Equal(new[] { "RECYCLER", "AMMO CAPACITY", "MAIN CANNON", "TECH CREW", "VACUUMER", "RATE OF FIRE",
            "RegularBullet", "AcidBullet", "ExplosiveBullet", "PiercingBullet", "DumDumBullet" }, story.Upgrades.Select(p => p.Key));
        foreach (JSONObject item in story.Upgrades.Select(p => p.Value.Obj))
            Assert.Equal(item["prices"].Array.Length, (item["values"] ?? item["chance"]).Array.Length);
        // The weapons find their entry by their enum name, with the levels the cheats give (2 and 3).
        foreach (string gun in Enum.GetNames(typeof(ABigGun.BigGunType)).Skip(1))
            Assert.Equal(3, story.FindItemNamed(gun)["maxRounds"].Array.Length);
        foreach (string ability in Enum.GetNames(typeof(ASpecialAbility.SpecialAbilities)).Skip(1))
            Assert.Equal(4, story.FindItemNamed(ability)["power"].Array.Length);

        // Every level ships its waves, naming the spawners of src/.
        string[] spawners = { "Moskito", "Moskitor", "GreenCell", "JellyFish", "LittleGirl", "Narval", "Rhino", "SpiderMama", "Toktok", "Twin" };
        foreach (JSONValue level in story.Levels)
        {
            // Each level's levelfile names the text Default.getJSONLevel returns, parsed as an
            // array of waves. The part of each enemy name before the first dot must be one of the
            // spawners.
            JSONArray waves = JSONArray.Parse(Default.getJSONLevel(level.Obj["levelfile"].Str));
            Assert.All(waves, w => Assert.Contains(w.Obj["enemy"].Str.Split('.')[0], spawners));
        }
        // Exactly one level carries a true boss flag, and an unknown level name yields an empty
        // string rather than an error.
        Assert.Single(story.Levels, l => l.Obj.ContainsKey("boss") && l.Obj["boss"].Boolean);
        Assert.Equal(string.Empty, Default.getJSONLevel("no_such_level"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Traces the saves. With 300 metal the recycler costs 100, leaving 200, so a price of 250 is
    /// refused. After Restart the 200 metal, recycler level 1, next price 250, tesla gun level 2
    /// and the silver medal on main_wall_2 are all read back. With 99 metal nothing can be bought.
    /// </summary>
    [Fact]
    public void StoryAndProgressionSavedBetweenRuns()
    {
        InMenuStory story = LoadMenuStory();
        story.MetalAvailable = 300;
        string bought = null;
        // OnItemBought passes the bought item's name to the handler.
        story.OnItemBought += name => bought = name;
        Assert.True(story.Buy("RECYCLER", 100));
        Assert.Equal("RECYCLER", bought);
        // Too little metal, or an unknown item, buy nothing.
        Assert.False(story.Buy("RECYCLER", 250));
        Assert.False(story.Buy("GOLDEN CANNON", 10));
        story.UnlockAllGuns();
        // The completion cheat applies to the level in LevelSelector.SelectedLevel, so that is set
        // first.
        LevelSelector.SelectedLevel = "main_wall_2";
        story.CheatCurrentLevelCompletion(LevelSelector.Completion.SILVER);

        Restart();
        story = LoadMenuStory();
        Assert.Equal(200, story.MetalAvailable);
        Assert.Equal(1, story.ProgressForItem(story.FindItemNamed("RECYCLER")).Number);
        Assert.Equal(250, story.FindPriceForItem("RECYCLER"));
        Assert.False(story.IsUnlocked(story.FindItemNamed("VACUUMER")));
        Assert.Equal(2, story.ProgressForItem(story.FindItemNamed("TESLA_GUN")).Number);
        Assert.Equal(LevelSelector.Completion.SILVER, story.LevelCompletion(story.FindLevel("main_wall_2")));
        Assert.False(story.HasCompletedAllLevels());
        story.MetalAvailable = 99;
        Assert.False(story.CanBuyAnything());

        // Once everything is unlocked and maxed and the save is read back, all levels are gold and
        // a maxed item has no next price, which is null.
        story.UnlockAllLevels();
        story.UnlockMaxUpgrades();
        Restart();
        story = LoadMenuStory();
        Assert.True(story.HasAllGold());
        Assert.True(story.IsMaxLevel("AcidBullet"));
        Assert.Null(story.FindPriceForItem("RATE OF FIRE"));
        story.UnlockAllUpgrades(-1); // one below the top: 5 prices give 3
        Assert.Equal(3, story.ProgressForItem(story.FindItemNamed("VACUUMER")).Number);
        // Locking leaves the item with no progress at all, which reads as null, not as level 0.
        story.LockAllUpgrades();
        Assert.Null(story.ProgressForItem(story.FindItemNamed("VACUUMER")));

        // LockAll resets levels and guns as well, so after Restart main_wall_1 is incomplete and
        // the tesla gun is locked again.
        story.LockAll();
        Restart();
        story = LoadMenuStory();
        Assert.Equal(LevelSelector.Completion.INCOMPLETE, story.LevelCompletion(story.FindLevel("main_wall_1")));
        Assert.False(story.IsUnlocked(story.FindItemNamed("TESLA_GUN")));
    }

    // The game scene's story; its Start equips the ship, which these tests do not build, so it
    // stays disabled and the host has it read the story.
    private static InGameStory GameStory(out Navigation navigation)
    {
        InGameStory story = null;
        Navigation nav = null;
        Host.Build(() =>
        {
            Make<Stats>("Stats");
            nav = Make<Navigation>("Navigation");
            story = Make<InGameStory>("Story");
            story.enabled = false;
        });
        // The menu and the first narration scene are registered as empty scenes so LoadMenu can
        // switch to either one.
        Host.RegisterScene(Navigation.N_Menu, () => { });
        Host.RegisterScene("narration_1", () => { });
        story.SendMessage("ReadStoryFile");
        navigation = nav;
        return story;
    }

    /// <summary>
    /// Base health 60 and then 20 leave SILVER, so the worse second run does not lower the medal.
    /// Health 95 then raises it to GOLD, and the level after main_wall_3 is main_wall_4.
    /// </summary>
    [Fact]
    public void LevelCompletedKeepsTheBetterMedalThenTheNextLevelAndTheNarrationOnce()
    {
        InGameStory story = GameStory(out Navigation navigation);
        LevelSelector.SelectedLevel = "main_wall_3";
        foreach (float health in new[] { 60f, 20f })
        {
            SetFinalBaseHealth(health);
            story.CurrentLevelCompleted();
        }
        Assert.Equal(LevelSelector.Completion.SILVER, story.LevelCompletion(story.FindLevel("main_wall_3")));
        SetFinalBaseHealth(95);
        story.CurrentLevelCompleted();
        Assert.Equal(LevelSelector.Completion.GOLD, story.LevelCompletion(story.FindLevel("main_wall_3")));
        Assert.Equal("main_wall_4", story.FindNextLevel()["levelfile"].Str);

        // The boss opens the next wall; its narration plays on the way back to the menu, once.
        Assert.False(story.IsLevelUnlocked(story.FindLevel("north_wall_1")));
        LevelSelector.SelectedLevel = "main_wall_4";
        Assert.True(story.IsBossLevel("main_wall_4"));
        story.CurrentLevelCompleted();
        Assert.True(story.IsLevelUnlocked(story.FindLevel("north_wall_1")));
        navigation.LoadMenu();
        Host.Step();
        Assert.Equal("narration_1", Host.CurrentScene);

        // After Restart, a second completion followed by LoadMenu lands on the menu itself,
        // showing that the narration does not play a second time.
        Restart();
        story = GameStory(out navigation);
        story.CurrentLevelCompleted();
        navigation.LoadMenu();
        Host.Step();
        Assert.Equal(Navigation.N_Menu, Host.CurrentScene);
        Assert.Empty(Host.Errors);
    }

    private static void SetFinalBaseHealth(float health)
    {
        // FinalBaseHealth is static, so SetValue is given a null target; the float is boxed for
        // the reflection call.
        typeof(MainBase).GetProperty("FinalBaseHealth").SetValue(null, health);
    }

    private static GameObject LevelIcon(MedalPack medals)
    {
        // Each icon carries a Toggle plus a Medal image and a Number text as children. Its
        // MedalPack comes from the panel's own prefab, so the medal sprites keep the names
        // asserted later.
        GameObject icon = GameObject.CreatePrefab("Icon", typeof(RectTransform), typeof(Toggle));
        var selector = icon.AddComponent<LevelSelector>();
        selector.Medal = Ui<Image>("Medal", icon.transform);
        Ui<Text>("Number", icon.transform);
        selector.Medals = medals;
        return icon;
    }

    [Fact]
    public void MainMenuShowsWallsLevelMedalsLocksAndTheQuitPrompt()
    {
        InMenuStory story = LoadMenuStory();
        // MW1 and MW2 are level ids in the progression; the menu shows them as the gold and bronze
        // icons checked below.
        story.Progression.Add("MW1", "GOLD");
        story.Progression.Add("MW2", "BRONZE");
        story.Save();
        Restart();
        PlayerPrefs.SetString("TargetGroup", "PCConsole"); // what GameMode saves on a PC build

        Host.Build(() =>
        {
            Scenes.BuildMainMenu();
            Make<Stats>("Stats");
            // The main wall's panel: two icons a line, a 300 high panel, icons with their toggle on them.
            var panel = GameObject.Find("MAIN WALL levels").GetComponent<LevelSelectionPanel>();
            // One icon serves for both ordinary and boss levels, yet the fourth icon is still
            // named Level_4_boss.
            panel.LevelIconPrefab = panel.BossIconPrefab = LevelIcon(panel.LevelIconPrefab.GetComponent<MedalPack>());
            panel.NbIconPerLine = 2;
            ((RectTransform)panel.transform).sizeDelta = new Vector2(400, 300);
            ((RectTransform)panel.Content.transform).sizeDelta = new Vector2(400, 100);
        });
        Host.Step();
        story = UnityEngine.Object.FindObjectOfType<InMenuStory>();
        WallSelector main = story.Dots[0], north = story.Dots[1];
        var menu = UnityEngine.Object.FindObjectOfType<MenuSelector>();

        // The main wall is chosen by default and its panel selects its first incomplete level.
        Assert.Equal("MAIN WALL", story.ActiveWall);
        Assert.True(main.LevelSelectionPanel.gameObject.activeSelf);
        Assert.False(main.NewWallArrow.activeSelf);
        Assert.Equal(2 / 3f, main.CompletionGauge.fillAmount, 3);
        LevelSelector[] icons = main.LevelSelectionPanel.Content.GetComponentsInChildren<LevelSelector>();
        // The two completed levels show gold and bronze, and the other two show uncomplete. Only
        // the boss icon is not interactable, and the first uncomplete level, main_wall_3, is the
        // one selected.
        Assert.Equal(new[] { "gold", "bronze", "uncomplete", "uncomplete" }, icons.Select(i => i.Medal.sprite.name));
        Assert.Equal(new[] { true, true, true, false }, icons.Select(i => i.GetComponent<Toggle>().interactable));
        Assert.Equal("Level_4_boss", icons[3].name);
        Assert.Equal("main_wall_3", LevelSelector.SelectedLevel);
        // The north wall waits for the boss of the main wall.
        Assert.False(north.gameObject.activeSelf);

        // Two icons a line, two lines: each icon knows its line from the top and the bottom.
        LevelIconAutoScroll scroll = icons[3].GetComponent<LevelIconAutoScroll>();
        Assert.Equal(new[] { 0f, 0f, 1f, 1f }, icons.Select(i => i.GetComponent<LevelIconAutoScroll>().LineNumberFromTop));
        Assert.Equal(2f, scroll.LineNormalizedHeight); // a 200 line over 100 of scrolling
        // In a Unity ScrollRect a vertical normalized position of 1 is the top. Selecting an icon
        // on the bottom line therefore sets the smoother's target to 0, the bottom.
        scroll.ScrollArea.verticalNormalizedPosition = 1;
        scroll.OnSelect(null);
        Assert.Equal(0f, scroll.Smoother.NormalizedTarget);

        // Escape asks before leaving.
        Input.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.True(menu.ConfirmBox.gameObject.activeSelf);
        Assert.Equal("Leave the battlefield?", menu.ConfirmBox.PromptLabel.text);
        menu.ConfirmBox.Accept();
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }

    private static ConfirmBox ConfirmBox()
    {
        // The box gets a prompt and its three buttons; the tests tell a yes/no box from a
        // close-only one by which buttons are active.
        var box = Make<ConfirmBox>("ConfirmBox");
        box.PromptLabel = Make<Text>("Prompt");
        box.YesButton = new GameObject("Yes");
        box.NoButton = new GameObject("No");
        box.CloseButton = new GameObject("Close");
        return box;
    }

    /// <summary>
    /// Traces the recycler. Before any purchase the gauge is empty, the locked laser is black and
    /// not clickable, and the gate waits for MW4. 300 metal lights the item and root notices.
    /// Confirming a buy at 100 leaves 200 metal, level 2 and a quarter-filled gauge. The next
    /// upgrade cannot be paid for, so only a close box appears, and the item notice goes off on the
    /// next frame.
    /// </summary>
    [Fact]
    public void GunFactoryUpgrades()
    {
        UpgradesPanel panel = null;
        UpgradeDot dot = null;
        Image gauge = null;
        ItemAvailable mark = null, root = null;
        DisableHiddenWeapon laser = null;
        RequireLevelsCompleted gate = null;
        Host.Build(() =>
        {
            panel = Make<UpgradesPanel>("Upgrades");
            panel.DescriptionPanel = new GameObject("Description");
            panel.Name = Make<Text>("Name");
            panel.Description = Make<Text>("Text");
            panel.Level = Make<Text>("Level");
            panel.Cost = Make<Text>("Cost");
            panel.Icon = panel.MetalIcon = Make<Image>("Icon");
            panel.BuyButton = Make<Button>("Buy");
            panel.UpgradeButton = Make<Button>("Upgrade");
            panel.ConfirmBox = ConfirmBox();

            dot = Make<UpgradeDot>("RECYCLER");
            dot.FullName = "Recycler";
            gauge = new GameObject("Gauge", typeof(Image)).AddComponent<CompletionJauge>().GetComponent<Image>();
            // Parenting the gauge under the RECYCLER dot ties its fill to that item, as the fills
            // asserted later show.
            gauge.transform.SetParent(dot.transform);

            mark = Make<ItemAvailable>("Mark");
            // This notice watches the RECYCLER item; the root notice below is given no item name.
            mark.NotificationLevel = ItemAvailable.Level.Item;
            mark.ItemName = "RECYCLER";
            mark.NotificationIcon = new GameObject("New");
            root = Make<ItemAvailable>("Root");
            root.NotificationIcon = new GameObject("New");

            laser = Make<DisableHiddenWeapon>("LASER");
            laser.gameObject.AddComponent<Button>();
            Make<Image>("Mask").transform.SetParent(laser.transform);
            gate = Make<RequireLevelsCompleted>("AfterTheBoss");
            gate.RequiredLevelIds = new[] { "MW4" };
            Scenes.BuildMainMenu();
        });
        Host.Step();
        InMenuStory story = InMenuStory.Instance;
        Assert.Equal(0f, gauge.fillAmount);
        Assert.Equal(Color.black, laser.transform.GetChild(0).GetComponent<Image>().color);
        Assert.False(laser.GetComponent<Button>().interactable);
        Assert.False(gate.gameObject.activeSelf);

        story.MetalAvailable = 300;
        // A frame passes so the notices react to the new metal.
        Host.Step();
        Assert.True(mark.NotificationIcon.activeSelf);
        Assert.True(root.NotificationIcon.activeSelf);
        // ValueChanged(true) selects the dot, which fills the panel with the item's level and
        // cost.
        dot.ValueChanged(true);
        Assert.Equal("LVL 1", panel.Level.text);
        Assert.Equal("100", panel.Cost.text);
        Assert.True(panel.BuyButton.gameObject.activeSelf);
        panel.Buy();
        // The buy is completed by accepting the confirm box, after which 100 metal is gone.
        panel.ConfirmBox.Accept();
        Assert.Equal(200, story.MetalAvailable);
        Assert.Equal("LVL 2", panel.Level.text);
        Assert.True(panel.UpgradeButton.gameObject.activeSelf);
        Assert.Equal(0.25f, gauge.fillAmount);

        // Short of metal: a close-only box, nothing spent.
        panel.Upgrade();
        Assert.True(panel.ConfirmBox.CloseButton.activeSelf);
        Assert.Equal(200, story.MetalAvailable);
        Host.Step();
        Assert.False(mark.NotificationIcon.activeSelf);

        story.UnlockMaxUpgrades();
        // Restart re-reads the story so the maxed upgrades show when the dot is selected again.
        story.Restart();
        dot.ValueChanged(true);
        Assert.Equal("LVL MAX", panel.Level.text);
        Assert.Equal(1f, gauge.fillAmount);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Equipping the laser and then the blast fills one big gun slot and one ability slot, so both
    /// weapons end up shown as on. Loading the game level stores the choice, and after Restart the
    /// static selections still read LASER and BLAST.
    /// </summary>
    [Fact]
    public void WeaponsEquipABigGunOrASpecialAbility()
    {
        EquippableWeapon laser = null, blast = null;
        EquippedWeaponPanel panel = null;
        ToggleImitator imitator = null;
        Host.Build(() =>
        {
            laser = Weapon("LASER");
            blast = Weapon("BLAST");
            panel = Make<EquippedWeaponPanel>("Equip");
            panel.Title = Make<Text>("Title");
            panel.EffectAnimator = Make<Animator>("Effect");
            panel.WeaponIcon = Make<Image>("Icon");
            panel.EquippedToggleBG = new GameObject("BG", typeof(Image)).AddComponent<MyToggle>();
            panel.EquippedToggleSA = new GameObject("SA", typeof(Image)).AddComponent<MyToggle>();
            panel.EquippedButton = Make<Button>("Equipped");
            panel.EquipButton = Make<Button>("EquipIt");
            panel.BigGunLineToggle = Make<Toggle>("BigGunLine");
            // The imitator copies the state of the panel's big gun line toggle into its own Toggle
            // when told that the other was selected.
            imitator = new GameObject("Line", typeof(Toggle)).AddComponent<ToggleImitator>();
            imitator.OtherToggle = panel.BigGunLineToggle;

            Make<Stats>("Stats");
            Scenes.BuildMainMenu();
        });
        var navigation = UnityEngine.Object.FindObjectOfType<Navigation>();
        // The game scene is registered empty, because only what happens when leaving for it
        // matters here.
        Host.RegisterScene(Navigation.N_Game, () => { });
        Host.Step();

        laser.OpenEquipMenu();
        Assert.True(GunFactoryMenu.Instance.EquipWeaponMenuSwap.IsVisible);
        Assert.True(panel.EquipButton.gameObject.activeSelf);
        imitator.OnOtherToggleSelected();
        Assert.True(imitator.GetComponent<Toggle>().isOn);
        panel.Equip();
        blast.OpenEquipMenu();
        panel.Equip();
        Host.Step();
        Assert.True(laser.GetComponentInChildren<MyToggle>().IsOn);
        Assert.True(blast.GetComponentInChildren<MyToggle>().IsOn);
        Assert.True(GunFactoryMenu.Instance.WeaponsToggle.isOn);

        // The choice is still there when the next game starts.
        navigation.LoadGameLevel();
        Host.Step();
        Restart();
        Assert.Equal(ABigGun.BigGunType.LASER, ABigGun.SelectedBigGun);
        Assert.Equal(ASpecialAbility.SpecialAbilities.BLAST, ASpecialAbility.SelectedSpecialAbility);
    }

    /// <summary>
    /// Each weapon has an Icon image and an Equipped toggle as children; the test reads the toggle
    /// with GetComponentInChildren.
    /// </summary>
    private static EquippableWeapon Weapon(string name)
    {
        var weapon = Make<EquippableWeapon>(name);
        Make<Image>("Icon").transform.SetParent(weapon.transform);
        new GameObject("Equipped", typeof(Image)).AddComponent<MyToggle>().transform.SetParent(weapon.transform);
        return weapon;
    }

    /// <summary>
    /// Two products are listed with their prices, and two frames let the price displays show them.
    /// A purchase request alone changes nothing. Once ReportPaidForTest marks both products paid,
    /// the story gains 1000 metal and the premium recycler, whose button then shows Installed and
    /// is disabled. Restart reads both back from the saved story.
    /// </summary>
    [Fact]
    public void ShopSellsMetalAndThePremiumRecyclerThroughTheBillingStandIn()
    {
        IAP iap = null;
        IAPPriceDisplay metalPrice = null, recyclerPrice = null;
        IAPPurchase purchase = null;
        Host.Build(() =>
        {
            Scenes.BuildMainMenu();
            iap = Make<IAP>("Shop");
            iap.Products.Add(new Product { name = "metal_1000", price = "0,99 €" });
            iap.Products.Add(new Product { name = "premium_recycler", price = "2,99 €" });
            iap.gameObject.AddComponent<IAPCallbackHandler>();
            purchase = iap.gameObject.AddComponent<IAPPurchase>();
            purchase.IapSdk = iap;
            purchase.IapName = "metal_1000";

            var metal = Make<IAPMetalValue>("Metal");
            metal.transform.SetParent(iap.transform);
            metal.IapName = "metal_1000";
            metal.NbMetal = 1000;
            metal.TextAmount = Make<Text>("Amount");
            metalPrice = metal.gameObject.AddComponent<IAPPriceDisplay>();
            metalPrice.IapName = "metal_1000";
            metalPrice.PriceDisplay = Make<Text>("Price");

            recyclerPrice = new GameObject("Recycler", typeof(Button)).AddComponent<IAPPriceDisplay>();
            recyclerPrice.transform.SetParent(iap.transform);
            // The price display and the premium recycler get the same product name, so both follow
            // one product.
            recyclerPrice.IapName = recyclerPrice.gameObject.AddComponent<IAPPremiumRecycler>().IapName = "premium_recycler";
            recyclerPrice.PriceDisplay = Make<Text>("Price");
        });
        Host.Step(2);
        Assert.Equal("0,99 €", metalPrice.PriceDisplay.text);
        Assert.Equal("2,99 €", recyclerPrice.PriceDisplay.text);

        // Nothing is given for a purchase the billing service does not report paid.
        purchase.Purchase();
        Host.Step();
        Assert.Equal(0, Story.Instance.MetalAvailable);

        iap.ReportPaidForTest("metal_1000");
        iap.ReportPaidForTest("premium_recycler");
        Host.Step();
        Assert.Equal("Installed", recyclerPrice.PriceDisplay.text);
        Assert.False(recyclerPrice.GetComponent<Button>().enabled);

        Restart();
        InMenuStory story = LoadMenuStory();
        Assert.Equal(1000, story.MetalAvailable);
        Assert.True(story.HasPremiumRecycler);
        Assert.Empty(Host.Errors);
    }
}
