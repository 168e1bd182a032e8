/*
 * Builds every scene the game loads out of plain GameObjects. RegisterAll gives Host one builder
 * per scene name, and Program.Main calls it after each Host.Restart and before the first
 * LoadScene. Each builder creates objects through small helpers (UI, Child, Place and the
 * CreatePrefab wrappers) and fills the serialized fields the game scripts read. Buttons are wired
 * to the same methods a player would reach. The wall and narration lists come from the embedded
 * story.json, read once when the class is first used, and the menu, the end screen and the
 * registrations all share them. Object names are also the handles Program uses with
 * GameObject.Find, so a renamed object must be renamed there too.
 */
using System.IO;
using System.Linq;
using Boomlagoon.JSON;
using Assets.Input;
using Assets.Props.Init;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;

// The scenes Navigation loads, as the engine's assets would hold them: only the objects and the
// serialized fields the scripts look up. Art is a blank sprite.
public static class Scenes
{
    /// <summary>
    /// The name Program.Main loads first. Program then waits until the current scene is neither
    /// this name nor empty.
    /// </summary>
    public const string Loading = "loading";
    // The story's levels, as the game ships them: the menu holds a dot for each wall they name, and
    // each narration scene they name is registered.
    static readonly JSONValue[] Levels = JSONObject.Parse(new StreamReader(typeof(Story).Assembly.GetManifestResourceStream("story.json")).ReadToEnd())["Levels"].Array.ToArray();
    /// <summary>
    /// Holds one entry per distinct wall name, in the order the levels first name them;
    /// BuildMainMenu makes a dot for each and BuildEndScreen a background pair for each. Static
    /// initializers run in text order, so Levels must stay above this line and Narrations, or both
    /// would read a null array.
    /// </summary>
    public static readonly string[] Walls = Levels.Select(level => level.Obj["wall"].Str).Distinct().ToArray();
    /// <summary>
    /// Not deduplicated: it holds one entry per level that has a "narration" key, in level order,
    /// so a name given by two levels is registered twice.
    /// </summary>
    public static readonly string[] Narrations = Levels.Where(level => level.Obj.ContainsKey("narration")).Select(level => level.Obj["narration"].Str).ToArray();

    public static void RegisterAll()
    {
        // Maps each scene name to its builder. The tutorial's builder calls BuildGame, so the
        // tutorial scene is a full level scene plus the tutorial steps.
        Host.RegisterScene(Loading, BuildLoading);
        Host.RegisterScene(Navigation.N_Tutorial, BuildChapter0);
        Host.RegisterScene(Navigation.N_Menu, BuildMainMenu);
        Host.RegisterScene(Navigation.N_Game, BuildGame);
        // The foreach variable is fresh on each pass (C# 5 and later), so each lambda builds its
        // own narration rather than the last one in the list.
        foreach (string narration in Narrations)
            Host.RegisterScene(narration, () => BuildNarration(narration));
    }

    // A narration: its images shown one by one, each tap on the screen shows the next.
    public static void BuildNarration(string name)
    {
        BuildNavigation();
        // The image is a full-screen root object. For a narration named n it shows n_0 first, then
        // n_1 and n_2 from NextSprites, three images in all.
        var images = UI(name, null).AddComponent<NextImage>();
        images.GetComponent<Image>().sprite = new Sprite(name + "_0");
        images.NextSprites = new[] { new Sprite(name + "_1"), new Sprite(name + "_2") };
        // The Button sits on the same object as the image, so a tap anywhere on the full-screen
        // image calls Next.
        images.gameObject.AddComponent<Button>().onClick.AddListener(images.Next);
    }

    // The first scene: the game's services (SoundToggle applies the sound setting to the audio and
    // keeps them across scenes, as Stats keeps itself), the scene's Navigation, the loader and one
    // thing it waits for.
    public static void BuildLoading()
    {
        var services = new GameObject("Services");
        var mode = services.AddComponent<GameMode>();
        // These select the mobile target and the full version. Program.PlayLevel depends on
        // rotation reload: it vacuums by setting Input.acceleration.
        mode.ParamTargetGroup = GameMode.TargetGroups.Mobile;
        mode.ParamVersion = GameMode.Versions.Full;
        mode.ParamUseRotationReload = true; // the device is tilted to vacuum
        services.AddComponent<AudioController>();
        services.AddComponent<Stats>();
        services.AddComponent<SoundToggle>();
        BuildNavigation();
        new GameObject("Loader").AddComponent<GameLoader>();
        new GameObject("Splash").AddComponent<WaitForMe>();
    }

    // The tutorial's prompts: two boxes, each a character icon and a text under an animator.
    public static TutorialPanel BuildTutorialPanel()
    {
        var panel = new GameObject("TutorialPanel").AddComponent<TutorialPanel>();
        // The Animator sits on TopBox and the Text on its Prompt child, so Prompt's parent is the
        // animated box. Program reads TopBoxPrompt.text to see which step is showing.
        panel.TopBoxPrompt = Child(Child(panel.gameObject, "TopBox").AddComponent<Animator>().gameObject, "Prompt").AddComponent<Text>();
        // The icon is created through the Prompt's parent, so it ends up as Prompt's sibling under
        // the same box.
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
        // The text is part of the object name, e.g. "Step Hold fire to shoot", so each step's
        // object can be told apart by name.
        var step = new GameObject("Step " + text).AddComponent<TutorialStep>();
        step.TutoPanel = panel;
        step.TextToSay = text;
        // Every step speaks as GIRL in the top box, so every prompt lands in TopBoxPrompt, the
        // only text Program watches.
        step.Character = TutorialPanel.Characters.GIRL;
        step.WhichPanel = TutorialPanel.Panels.TopBox;
        // If more than one step of a chain is built with first set to true, more than one step is
        // active from the start.
        step.gameObject.SetActive(first);
        return step;
    }

    /// <summary>
    /// A plain GameObject with an ordinary Transform, unlike UI. It is used for parts that need no
    /// layout, including the Prompt and Icon children of UI boxes.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        // After parenting, Place sets world positions, not local ones, so a child moved with Place
        // lands on the given world point wherever its parent is.
        child.transform.SetParent(parent.transform);
        return child;
    }

    // The first tutorial: the game scene with no level yet, and a chain of steps teaching the ship;
    // its last step marks the tutorial done and shows the way to the menu.
    public static void BuildChapter0()
    {
        // BuildGame runs first, so the tutorial scene holds the ship, wall, spawners and end
        // screen of a level, and the wait components of the steps sit next to them.
        BuildGame();
        var panel = BuildTutorialPanel();
        // Program.PlayTutorial matches the first words of the prompts, "Drag", "Hold" and "Dock",
        // with StartsWith to decide when to drag, press Fire and dock. Changing these words
        // changes what the player does.
        var move = BuildStep(panel, "Drag to move the ship", true);
        move.StepOutOnCondition = true;
        move.gameObject.AddComponent<WaitForCannonMove>();
        var fire = move.NextStep = BuildStep(panel, "Hold fire to shoot", false);
        fire.StepOutOnCondition = true;
        // Only the fire step sets FadeIn; the move, fire and dock steps each step out when the
        // wait component on their own object reports its condition.
        fire.FadeIn = true;
        fire.gameObject.AddComponent<WaitForCannonFire>();
        var dock = fire.NextStep = BuildStep(panel, "Dock at the wall to reload", false);
        dock.StepOutOnCondition = true;
        dock.gameObject.AddComponent<WaitForConnectToBase>();
        // The last step has no wait component and no StepOutOnCondition. Its StepKey is
        // "TUTO_FIRST_TIME", the key Program checks in PlayerPrefs once the tutorial is over.
        var done = dock.NextStep = BuildStep(panel, "Ready: to the walls!", false);
        done.StepKey = "TUTO_FIRST_TIME";
        // ToMenu is a child of the panel, and its button calls LoadMenu on a NavigationLink added
        // to ToMenu itself.
        var toMenu = UI("ToMenu", panel.gameObject);
        toMenu.AddComponent<Button>().onClick.AddListener(toMenu.AddComponent<NavigationLink>().LoadMenu);
        // Starts inactive. Program polls GameObject.Find("ToMenu"), which returns only active
        // objects, to end the tutorial loop, so ToMenu must stay hidden until the last step's
        // ActivateObject turns it on.
        toMenu.SetActive(false);
        done.gameObject.AddComponent<ActivateObject>().Target = toMenu;
    }

    // Every scene holds a Navigation with its loading screen; the last one woken is the Instance.
    public static Navigation BuildNavigation()
    {
        var navigation = new GameObject("Navigation").AddComponent<Navigation>();
        // LoadingUI is a plain child, not a UI object, and starts hidden.
        navigation.LoadingUI = Child(navigation.gameObject, "Loading");
        navigation.LoadingUI.SetActive(false);
        return navigation;
    }

    public static void BuildMainMenu()
    {
        var canvas = UI("Canvas", null);
        var navigation = BuildNavigation();
        // Named "Defend" because Program clicks it by that name. Its click calls LoadGame on a
        // NavigationLink kept on the canvas.
        var defend = UI("Defend", canvas).AddComponent<Button>();
        defend.onClick.AddListener(canvas.AddComponent<NavigationLink>().LoadGame);
        var story = new GameObject("Story").AddComponent<InMenuStory>();
        story.WallToggles = UI("Walls", canvas).AddComponent<ToggleGroup>();
        // allowSwitchOff lets every wall toggle be off at the same time, so the menu can open with
        // no wall dot selected.
        story.WallToggles.allowSwitchOff = true;
        story.LevelToggles = UI("Levels", canvas).AddComponent<ToggleGroup>();
        story.LevelPanelAnimator = story.LevelToggles.gameObject.AddComponent<Animator>();
        story.DefendButtonAnimator = defend.gameObject.AddComponent<Animator>();
        // Only two icon templates are built, one for levels and one for bosses, and every wall's
        // panel shares them.
        var levelIcon = BuildLevelIcon("LevelIcon");
        var bossIcon = BuildLevelIcon("BossIcon");
        // Makes one dot per entry of Walls, in the same order. ToArray runs the builders right
        // here, before the gun factory exists.
        story.Dots = Walls.Select(wall => BuildWallDot(wall, story, defend, levelIcon, bossIcon)).ToArray();

        // The gun factory and its positioners start before the menu, which shows them at its start.
        var gunFactory = Positioner("GunFactory", canvas);
        // The factory sits on the GunFactory positioner's own object. Its MenuMultiPositioner gets
        // the canvas's RectTransform and the three screens.
        var factory = gunFactory.gameObject.AddComponent<GunFactoryMenu>();
        factory.Positioner = gunFactory.gameObject.AddComponent<MenuMultiPositioner>();
        factory.Positioner.MenuCanvasTransform = (RectTransform)canvas.transform;
        factory.Positioner.AnimTime = 0.5f;
        // StartIndex values 0, 1 and 2 match the order of MenuElements below: Upgrades, Weapons,
        // Shop.
        factory.UpgradesMenu = MenuScreen("Upgrades", factory, 0);
        factory.WeaponsMenu = MenuScreen("Weapons", factory, 1);
        factory.ShopMenu = MenuScreen("Shop", factory, 2);
        factory.Positioner.MenuElements = new[] { factory.UpgradesMenu, factory.WeaponsMenu, factory.ShopMenu };
        // Both swaps are children of the Weapons screen. Positioner casts their root, the canvas,
        // to RectTransform.
        factory.WeaponsMenuSwap = Positioner("WeaponsList", factory.WeaponsMenu.gameObject);
        factory.EquipWeaponMenuSwap = Positioner("EquipWeapon", factory.WeaponsMenu.gameObject);
        factory.UpgradesToggle = UI("UpgradesTab", factory.gameObject).AddComponent<Toggle>();
        factory.WeaponsToggle = UI("WeaponsTab", factory.gameObject).AddComponent<Toggle>();
        factory.ShopToggle = UI("ShopTab", factory.gameObject).AddComponent<Toggle>();

        // MenuSelector links the Navigation, Defend as the main menu's default item, the gun
        // factory and its Back item as the factory's default item.
        var menu = new GameObject("Menu").AddComponent<MenuSelector>();
        menu.Navigation = navigation;
        menu.MainMenuDefaultNavigationItem = defend.gameObject;
        menu.GunFactory = gunFactory;
        menu.GunFacDefaultNavigationItem = UI("Back", gunFactory.gameObject);
        menu.GunFacMenu = factory;

        // The confirm box has prompt, yes, no and close parts, and it starts hidden.
        menu.ConfirmBox = UI("ConfirmBox", canvas).AddComponent<ConfirmBox>();
        menu.ConfirmBox.PromptLabel = UI("Prompt", menu.ConfirmBox.gameObject).AddComponent<Text>();
        menu.ConfirmBox.YesButton = UI("Yes", menu.ConfirmBox.gameObject);
        menu.ConfirmBox.NoButton = UI("No", menu.ConfirmBox.gameObject);
        menu.ConfirmBox.CloseButton = UI("Close", menu.ConfirmBox.gameObject);
        menu.ConfirmBox.gameObject.SetActive(false);
    }

    // A wall's dot (its toggle tells the dot) and its panel of level icons under the level toggles.
    static WallSelector BuildWallDot(string wall, InMenuStory story, Button defend, GameObject levelIcon, GameObject bossIcon)
    {
        // The dot is named after its wall and sits under the WallToggles group object.
        var dot = UI(wall, story.WallToggles.gameObject).AddComponent<WallSelector>();
        dot.LeToggle = dot.gameObject.AddComponent<Toggle>();
        dot.LeToggle.group = story.WallToggles;
        // The listener ignores the new value, so OnSelectionChanged runs both when the toggle
        // turns on and when it turns off.
        dot.LeToggle.onValueChanged.AddListener(on => dot.OnSelectionChanged());
        dot.LevelBackground = new Texture2D(wall + " background");
        dot.NewWallArrow = UI("NewWall", dot.gameObject);
        dot.WallImage = UI("Image", dot.gameObject).AddComponent<Image>();
        dot.CompletionGauge = UI("Gauge", dot.gameObject).AddComponent<Image>();
        // Each wall's level panel sits under the LevelToggles object, not under its dot, and is
        // named "<wall> levels".
        var panel = dot.LevelSelectionPanel = UI(wall + " levels", story.LevelToggles.gameObject).AddComponent<LevelSelectionPanel>();
        ((RectTransform)panel.transform).sizeDelta = new Vector2(1000, 500);
        // The panel and its Content are both resized to 1000 by 500, replacing UI's 1920 by 1080.
        // The ScrollRect gets no further settings here, and the smoother gets only a speed of 10.
        panel.gameObject.AddComponent<ScrollRect>();
        panel.gameObject.AddComponent<Assets.UI.MainMenu.LevelIconScrollSmoother>().Speed = 10;
        panel.Content = UI("Content", panel.gameObject);
        ((RectTransform)panel.Content.transform).sizeDelta = new Vector2(1000, 500);
        panel.Content.AddComponent<GridLayoutGroup>();
        panel.UITextName = UI("WallName", panel.gameObject).AddComponent<Text>();
        // Four icons per line. No item leads into the panel, and leaving it goes to Defend.
        panel.NbIconPerLine = 4;
        panel.IncomingNavigationItems = new Selectable[0];
        panel.OutcomingNavigationItem = defend;
        panel.LevelIconPrefab = levelIcon;
        panel.BossIconPrefab = bossIcon;
        return dot;
    }

    static GameObject BuildLevelIcon(string name)
    {
        // The template has a RectTransform, a LevelSelector and a MedalPack. The medal sprites are
        // set on the MedalPack, and that same pack is handed to the LevelSelector.
        var icon = GameObject.CreatePrefab(name, typeof(RectTransform), typeof(LevelSelector), typeof(MedalPack));
        var medals = icon.GetComponent<MedalPack>();
        medals.GoldMedal = new Sprite("gold");
        medals.SilverMedal = new Sprite("silver");
        medals.BronzeMedal = new Sprite("bronze");
        medals.UncompleteMedal = new Sprite("uncomplete");
        medals.LockedMedal = new Sprite("locked");
        icon.GetComponent<LevelSelector>().Medals = medals;
        icon.GetComponent<LevelSelector>().Medal = UI("Medal", icon).AddComponent<Image>();
        // Toggle and Number are bare children that nothing here keeps a reference to.
        UI("Toggle", icon).AddComponent<Toggle>();
        UI("Number", icon).AddComponent<Text>();
        return icon;
    }

    static MenuSimplePositioner Positioner(string name, GameObject parent)
    {
        var positioner = UI(name, parent).AddComponent<MenuSimplePositioner>();
        positioner.MoveAnimation = MenuSimplePositioner.MoveDirection.Left;
        // The cast needs the topmost ancestor of parent to be a RectTransform, that is, an object
        // made with UI. A plain root would make it throw InvalidCastException. In BuildMainMenu
        // the root is the canvas.
        positioner.MenuCanvasTransform = (RectTransform)parent.transform.root;
        positioner.AnimTime = 0.5f;
        return positioner;
    }

    static MenuPositionedElement MenuScreen(string name, GunFactoryMenu factory, int index)
    {
        var screen = UI(name, factory.gameObject).AddComponent<MenuPositionedElement>();
        // StartIndex is the screen's slot in the factory's MenuElements.
        screen.StartIndex = index;
        return screen;
    }

    // An interface object: a RectTransform the size of the screen unless set.
    public static GameObject UI(string name, GameObject parent)
    {
        // Passing typeof(RectTransform) makes transform a RectTransform, which the cast on the
        // next line relies on. The default size of 1920 by 1080 is the full screen, and callers
        // such as BuildWallDot overwrite it.
        var ui = new GameObject(name, typeof(RectTransform));
        ((RectTransform)ui.transform).sizeDelta = new Vector2(1920, 1080);
        // With a null parent the object stays at the scene root, as canvases and the narration
        // image do.
        if (parent != null) ui.transform.SetParent(parent.transform);
        return ui;
    }

    // The enemies the shipped levels name, each with its spawner under YAMGEnemiesSpawn.
    public static readonly string[] Enemies = { "Moskito", "Toktok", "Narval", "SpiderMama", "Moskitor", "GreenCell", "JellyFish", "Rhino", "Twin", "LittleGirl" };

    // The level: the wall on the left, the ship docked in front of it, the enemies coming from the
    // right; the story, the recycler and the vacuum; the end of the level and its screen.
    public static void BuildGame()
    {
        BuildNavigation();
        new GameObject("Story").AddComponent<InGameStory>();
        new GameObject("Input").AddComponent<AutoInput>();
        new GameObject("Vacuum").AddComponent<RotatingGravity>();
        var canvas = UI("Canvas", null);

        // The ship is built before its weapons because BuildWeapons adds them to the ship and
        // reuses its muzzle and bullet pool.
        var ship = BuildShip(canvas);
        BuildWeapons(ship, canvas);
        // The handle stands at the ship's start point, (-6.5, -4). It is tagged "handle", points
        // at the ship, and has a disconnect threshold of 0.5.
        var handle = Place(new GameObject("Handle"), -6.5f, -4).AddComponent<SpaceShipHandle>();
        handle.tag = "handle";
        handle.Player = ship;
        handle.DisconnectThreshold = 0.5f;

        // The wall's sprite goes under the canvas, while the base that takes the hits is a plain
        // object at the same point.
        BuildWall(canvas);

        var smoke = new GameObject("Smoke").AddComponent<SmokeGenerator>();
        smoke.SmokeSprites = new[] { new Sprite("smoke") };
        // One prefab serves a pool of five smoke objects.
        smoke.OneSmokePrefab = GameObject.CreatePrefab("OneSmoke", typeof(SpriteRenderer), typeof(Smoke));
        smoke.SmokePoolSize = 5;

        var spawner = new GameObject("Spawner").AddComponent<YAMGEnemiesSpawn>();
        var line = GameObject.CreatePrefab("Line");
        // The only spawn pattern, "Line", has three slots at x 9.5 and y -1, 0 and 1 (i - 1 for i
        // = 0, 1, 2).
        for (int i = 0; i < 3; i++) Place(Child(line, "Slot" + i), 9.5f, i - 1);
        spawner.PatternPrefabs = new[] { line };
        foreach (string enemy in Enemies)
        {
            // Each enemy's spawner is named after the enemy and is a child of the YAMGEnemiesSpawn
            // object. Its bounds are at x 9.5, from y -3.5 to 4.
            var spawn = Spawner(enemy);
            spawn.transform.SetParent(spawner.transform);
            spawn.LowerBound = Place(Child(spawn.gameObject, "Low"), 9.5f, -3.5f);
            spawn.UpperBound = Place(Child(spawn.gameObject, "High"), 9.5f, 4);
            // Each enemy gets two prefabs, for levels 1 and 2; EnemyPrefab turns the level into a
            // hit point factor.
            spawn.Items = new[] { EnemyPrefab(enemy, 1), EnemyPrefab(enemy, 2) };
        }

        var bossGauge = UI("BossGauge", canvas).AddComponent<BossGaugeUpdater>();
        bossGauge.UIPanel = UI("Panel", bossGauge.gameObject);
        bossGauge.GaugeImage = UI("Gauge", bossGauge.UIPanel).AddComponent<Image>();

        var marks = new GameObject("Marks").AddComponent<MarksGenerator>();
        // The only mark is "Away", worth 3 metal. The end screen's marks counters are given this
        // same MarksGenerator.
        var away = marks.gameObject.AddComponent<AwayMark>();
        away.Name = "Away";
        away.MetalValue = 3;
        // The end screen is built hidden under the canvas and handed to WinOrLossController.
        new GameObject("WinOrLoss").AddComponent<WinOrLossController>().EndGameUI = BuildEndScreen(canvas, marks);
    }

    // The ship docked in front of the wall, its recycler, its buttons and its bullet pool.
    public static SpaceShip BuildShip(GameObject canvas)
    {
        // The recycler starts full: capacity 100 and 100 initial ammo. Program.PlayLevel docks
        // when Ammo reaches 0.
        var recycler = new GameObject("Recycler").AddComponent<Recycler>();
        recycler.AmmoCapacity = 100;
        recycler.InitialAmmo = 100;
        recycler.RecycleBatchSize = 10;
        // The metal notification is kept as its Animator component, while the big gun and special
        // ammo notifications are kept as GameObjects. Each has an Animator and a TextMesh on the
        // same object.
        recycler.RecycledMetalNotif = new GameObject("MetalNotif").AddComponent<Animator>();
        recycler.RecycledMetalNotifCount = recycler.RecycledMetalNotif.gameObject.AddComponent<TextMesh>();
        recycler.RecycledBigGunNotif = new GameObject("BigGunNotif");
        recycler.RecycledBigGunNotif.AddComponent<Animator>();
        recycler.RecycledBigGunNotifCount = recycler.RecycledBigGunNotif.AddComponent<TextMesh>();
        recycler.RecycledSpecialAmmoNotif = new GameObject("SpecialAmmoNotif");
        recycler.RecycledSpecialAmmoNotif.AddComponent<Animator>();
        recycler.RecycledSpecialAmmoNotifCount = recycler.RecycledSpecialAmmoNotif.AddComponent<TextMesh>();
        recycler.GunFlareSprite = new GameObject("GunFlare").AddComponent<SpriteRenderer>();

        // The ship starts at (-6.5, -4), is tagged "Player" and has a 2 by 2 collider.
        var ship = Place(new GameObject("Ship"), -6.5f, -4).AddComponent<SpaceShip>();
        ship.tag = "Player";
        ship.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        ship.Recycler = recycler;
        ship.Animator = ship.gameObject.AddComponent<Animator>();
        ship.Sprite = Child(ship.gameObject, "Sprite");
        ship.VacuumSprite = Child(ship.gameObject, "VacuumSprite");
        // The muzzle is placed in world coordinates, half a unit right of the ship's start point.
        ship.Muzzle = Place(Child(ship.gameObject, "Muzzle"), -6, -4).transform;
        // The bounds span y -4.5 to 4 at the ship's x. Program's dock touch at y -5 lies below the
        // lower bound.
        ship.UpperBound = Place(new GameObject("ShipTop"), -6.5f, 4);
        ship.LowerBound = Place(new GameObject("ShipBottom"), -6.5f, -4.5f);
        ship.ConnectionZone = 0.1f;
        ship.CannonCooldown = 0.25f;
        ship.MaxSpeed = new Vector2(0, 10);
        ship.BigGunButton = UI("BigGunButton", canvas).AddComponent<Toggle>();
        ship.SpecialAbilityButton = UI("SpecialAbilityButton", canvas).AddComponent<Toggle>();
        // The pool keeps ten bullets of each kind, under a shared "World" object.
        ship.BulletPool = new GameObject("BulletPool").AddComponent<BulletPool>();
        ship.BulletPool.World = new GameObject("World");
        ship.BulletPool.NbInEachPool = 10;
        ship.BulletPool.RegularBulletPrefab = BulletPrefab<RegularBullet>("RegularBullet");
        ship.BulletPool.AcidBulletPrefab = BulletPrefab<AcidBullet>("AcidBullet");
        ship.BulletPool.ExplosiveBulletPrefab = BulletPrefab<ExplosiveBullet>("ExplosiveBullet");
        ship.BulletPool.PiercingBulletPrefab = BulletPrefab<PiercingBullet>("PiercingBullet");
        ship.BulletPool.DumDumBulletPrefab = BulletPrefab<DumDumBullet>("DumDumBullet");
        // The Vulcain and Ice bullets are separate prefabs that use the RegularBullet component.
        ship.BulletPool.VulcainBulletPrefab = BulletPrefab<RegularBullet>("VulcainBullet");
        ship.BulletPool.IceBulletPrefab = BulletPrefab<RegularBullet>("IceBullet");
        return ship;
    }

    // The wall on the left, its sprite showing its state, and the base that takes the hits.
    public static MainBase BuildWall(GameObject canvas)
    {
        // The wall is a UI object at (-8, 0) so that its Image can show the wall sprite.
        var wall = Place(UI("Wall", canvas), -8, 0).AddComponent<WallDamage>();
        wall.WallSprite = wall.gameObject.AddComponent<Image>();
        // One sprite per state, from 100 down to 00.
        wall.Wall100 = new[] { new Sprite("wall100") };
        wall.Wall75 = new[] { new Sprite("wall75") };
        wall.Wall50 = new[] { new Sprite("wall50") };
        wall.Wall25 = new[] { new Sprite("wall25") };
        wall.Wall00 = new[] { new Sprite("wall00") };
        var mainBase = Place(new GameObject("Base"), -8, 0).AddComponent<MainBase>();
        mainBase.WallDamage = wall;
        // The base's 1 by 12 collider spans y -6 to 6 at x -8, which covers the spawners' range of
        // -3.5 to 4.
        mainBase.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 12);
        return mainBase;
    }

    // Every weapon the ship can equip is on it, switched off; the bonus texts and the reward crates
    // of kill streaks.
    public static void BuildWeapons(SpaceShip ship, GameObject canvas)
    {
        // Bonus texts come from a Text prefab and are placed under a "BonusTexts" UI object.
        var bonus = new GameObject("Bonus").AddComponent<ActionBonusGiver>();
        bonus.BonusTextPrefab = GameObject.CreatePrefab("BonusText", typeof(Text));
        bonus.TextParent = UI("BonusTexts", canvas).transform;
        // There are two reward crates. The ability weapons (Blast, Jammer, SuperFreeze,
        // NapalmShot, SecondWall) get the ability crate, and the big guns get the big gun crate.
        var bigGunCrate = Garbage<BigGunGarbage>("BigGunCrate");
        var abilityCrate = Garbage<SpecialAbilityGarbage>("AbilityCrate");

        // The blast action is a prefab whose BlastAmmoPrefab is a bare "Debris" object, and both
        // of its angles are 90.
        var blast = GameObject.CreatePrefab("Blast", typeof(SpriteRenderer)).AddComponent<BlastAction>();
        blast.BlastAmmoPrefab = GameObject.CreatePrefab("Debris");
        blast.LeftAngle = blast.RightAngle = 90;
        Weapon<Blast>(ship, abilityCrate).BlastPrefab = blast.gameObject;
        var jammer = Weapon<Jammer>(ship, abilityCrate);
        jammer.WavePrefab = GameObject.CreatePrefab("Wave");
        jammer.JamDuration = 5;
        jammer.WarmupDuration = 1;
        Weapon<SuperFreeze>(ship, abilityCrate);
        var napalm = Weapon<NapalmShot>(ship, abilityCrate);
        // The napalm cloud prefab has a 6 by 10 collider, an interval of 0.5 and a damage of 1.
        // The shot's burn duration is 2.
        var cloud = GameObject.CreatePrefab("Cloud", typeof(BoxCollider2D)).AddComponent<NapalmCloud>();
        cloud.GetComponent<BoxCollider2D>().size = new Vector2(6, 10);
        cloud.Interval = 0.5f;
        cloud.Damage = 1;
        cloud.ExplosionPrefab = GameObject.CreatePrefab("Burn");
        napalm.NapalmCloudPrefab = cloud.gameObject;
        napalm.BurnDuration = 2;
        var secondWall = Weapon<SecondWall>(ship, abilityCrate);
        secondWall.WallPrefab = GameObject.CreatePrefab("SecondWall", typeof(BoxCollider2D));
        // The second wall's prefab is placed at x -5, to the right of the ship (x -6.5) and of the
        // wall (x -8).
        secondWall.WallPrefab.transform.position = new Vector3(-5, 0, 0);

        // SuperBullet is a regular bullet with 10 hit points; every other bullet has 1.
        var superBullet = BulletPrefab<RegularBullet>("SuperBullet");
        superBullet.GetComponent<RegularBullet>().HitPoints = 10;
        var supershot = Weapon<Supershot>(ship, bigGunCrate);
        supershot.SuperShotBulletPrefab = superBullet;
        supershot.Muzzle = ship.Muzzle;
        var vulcain = Weapon<VulcainGun>(ship, bigGunCrate);
        // The Vulcain uses the ship's muzzle as both origin and muzzle and draws from the ship's
        // pool. It fires at -5, 0 and 5 with a rate of 10.
        vulcain.BulletOrigin = vulcain.Muzzle = ship.Muzzle;
        vulcain.BulletPool = ship.BulletPool;
        vulcain.FiringAngles = new[] { -5f, 0, 5f };
        vulcain.RateOfFire = 10;
        var laser = Weapon<Laser>(ship, bigGunCrate);
        laser.Muzzle = ship.Muzzle;
        laser.CostPerSecond = 2;
        laser.DamagePerSecond = 5;
        laser.LaserShotVisual = GameObject.CreatePrefab("Beam");
        laser.LaserHitPrefab = GameObject.CreatePrefab("LaserHit");
        var atomic = Weapon<AtomicNode>(ship, bigGunCrate);
        atomic.Muzzle = ship.Muzzle;
        atomic.ExplodeAfter = 1;
        // The bomb prefab carries its own Rigidbody2D, AtomicBomb and a TriggerExplosion with
        // radius 20.
        atomic.BulletPrefab = GameObject.CreatePrefab("Bomb", typeof(Rigidbody2D), typeof(AtomicBomb), typeof(TriggerExplosion));
        atomic.BulletPrefab.GetComponent<TriggerExplosion>().Radius = 20;
        var tesla = Weapon<TeslaGun>(ship, bigGunCrate);
        tesla.HitPrefab = GameObject.CreatePrefab("Shock");
        tesla.ShockDamageFactor = 1;
        tesla.FreezeTime = 1;
    }

    static T Weapon<T>(SpaceShip ship, GameObject reward) where T : AWeapon
    {
        // Weapons are components on the ship's own object. Each starts disabled and holds the
        // reward crate passed in.
        var weapon = ship.gameObject.AddComponent<T>();
        weapon.enabled = false;
        weapon.RewardPrefab = reward;
        return weapon;
    }

    // A crate to vacuum, holding its garbage.
    static GameObject Garbage<T>(string name) where T : AGarbage
    {
        // The crate's root is empty. The garbage is its child, named e.g. "BigGunCrateGarbage" and
        // tagged "ammunition", with its own body, collider and T component.
        var crate = GameObject.CreatePrefab(name);
        var garbage = Child(crate, name + "Garbage");
        garbage.tag = "ammunition";
        garbage.AddComponent<Rigidbody2D>();
        garbage.AddComponent<BoxCollider2D>();
        garbage.AddComponent<T>();
        return crate;
    }

    // The end screen: the counters of the level, the metal they give as crates to vacuum, the buttons.
    public static EndGameUI BuildEndScreen(GameObject canvas, MarksGenerator marks)
    {
        // The whole screen starts inactive, and the three panels below are also switched off
        // before it is returned.
        var screen = UI("EndGameUI", canvas);
        screen.SetActive(false);
        var end = screen.AddComponent<EndGameUI>();
        end.TopPanel = UI("Top", screen);
        end.CentralPanel = UI("Central", screen);
        end.ButtonPanel = UI("Buttons", screen);
        end.GameOverText = UI("GameOver", screen);
        // Named "Skip" because Program clicks it by that name once all four counters report Done.
        // Its click calls EndGameUI.Skip.
        end.SkipOnClickButton = UI("Skip", screen);
        end.SkipOnClickButton.AddComponent<Button>().onClick.AddListener(end.Skip);
        end.GlobalCounter = Counter<GlobalMetalCounter>("GlobalMetal", screen);

        // The medal counter has its own Text, an animated medal image and its own metal counter,
        // and counts at speed 100.
        var medal = UI("Medal", end.CentralPanel).AddComponent<TextIncrease>();
        medal.TextUI = medal.gameObject.AddComponent<Text>();
        medal.MedalImage = UI("MedalImage", medal.gameObject).AddComponent<Image>();
        medal.MedalImageAnimator = medal.MedalImage.gameObject.AddComponent<Animator>();
        medal.MetalCounter = Counter<MetalCounter>("MedalMetal", end.CentralPanel);
        medal.Speed = 100;
        end.MedalCounter = medal;
        // Bonuses and Marks get metal counters. MarksDescr gets none, so its MetalCounter is null.
        end.IGBCounter = Switch<IGBTextSwitch>("Bonuses", end.CentralPanel, true);
        var marksCounter = Switch<MarksTextSwitch>("Marks", end.CentralPanel, true);
        marksCounter.Marks = marks;
        marksCounter.MarkCurrentImage = UI("MarkImage", marksCounter.gameObject).AddComponent<Image>();
        marksCounter.MarkLevelImage = UI("MarkLevel", marksCounter.gameObject).AddComponent<Image>();
        end.MarksCounter = marksCounter;
        var descr = Switch<MarksdescrTextSwitch>("MarksDescr", end.CentralPanel, false);
        descr.Marks = marks;
        end.MarksDescrCounter = descr;

        end.MetalGenerator = screen.AddComponent<MetalGenerator>();
        // Three crate prefabs, worth 1, 5 and 10 metal.
        end.MetalGenerator.MetalCrate1 = Crate(1);
        end.MetalGenerator.MetalCrate5 = Crate(5);
        end.MetalGenerator.MetalCrate10 = Crate(10);
        // A single "CratesFrom" object at (0, 2) is the creation point for bonus, medal and marks
        // crates alike.
        end.MetalGenerator.IGBCreationPoint = end.MetalGenerator.MedalCreationPoint = end.MetalGenerator.MarksCreationPoint = Place(new GameObject("CratesFrom"), 0, 2).transform;

        end.PlayOrRetryButton = UI("PlayOrRetry", end.ButtonPanel).AddComponent<NextLevelButton>();
        // Holds one wall and background pair per entry of Walls.
        end.PlayOrRetryButton.Pairs = Walls.Select(name => new NextLevelButton.WallNameBackgroundPair { WallName = name, Background = new Texture2D(name + " background") }).ToArray();
        end.PlayOrRetryButton.gameObject.AddComponent<Button>().onClick.AddListener(end.PlayOrRetryButton.PlayNextLevel);
        // One NavigationLink on the ButtonPanel serves both the Menu and GunFactory buttons.
        // Program clicks "Menu" to go back.
        var links = end.ButtonPanel.AddComponent<NavigationLink>();
        UI("Menu", end.ButtonPanel).AddComponent<Button>().onClick.AddListener(links.LoadMenu);
        UI("GunFactory", end.ButtonPanel).AddComponent<Button>().onClick.AddListener(links.LoadGunFactory);
        // Program ends its level loop when ButtonPanel.activeSelf becomes true, so the panel has
        // to start inactive here.
        end.TopPanel.SetActive(false);
        end.CentralPanel.SetActive(false);
        end.ButtonPanel.SetActive(false);
        return end;
    }

    static T Counter<T>(string name, GameObject parent) where T : MetalCounter
    {
        var counter = UI(name, parent).AddComponent<T>();
        // TextUI is on the counter's own object, and the "{0}" format shows the bare number.
        counter.TextUI = counter.gameObject.AddComponent<Text>();
        counter.StringFormat = "{0}";
        return counter;
    }

    static T Switch<T>(string name, GameObject parent, bool withMetal) where T : TextSwitch
    {
        var counter = UI(name, parent).AddComponent<T>();
        // Unlike Counter, the text goes on a child. The optional metal counter is a sibling under
        // parent, e.g. "BonusesMetal" next to "Bonuses".
        counter.TextUI = UI(name + "Text", counter.gameObject).AddComponent<Text>();
        counter.MetalCounter = withMetal ? Counter<MetalCounter>(name + "Metal", parent) : null;
        counter.FinalText = "TOTAL";
        counter.CompletionTime = 2;
        counter.MaxTimePerText = 0.2f;
        counter.Speed = 1000;
        counter.DisplacementInPx = 100;
        return counter;
    }

    static GameObject Crate(int metal)
    {
        // Tagged "ammunition" like the scraps and reward crates. Its metal value is kept in
        // EndGameCrate.NbMetal, and PlayLevel vacuums these crates on the end screen.
        var crate = GameObject.CreatePrefab("Crate" + metal, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(EndGameCrate));
        crate.tag = "ammunition";
        crate.GetComponent<EndGameCrate>().NbMetal = metal;
        return crate;
    }

    static GameObject BulletPrefab<T>(string name) where T : Bullet
    {
        // Each bullet gets a 0.3 by 0.3 collider, a ScreenTravelTime of (1, 0), 1 hit point and
        // its own explosion prefab, e.g. "RegularBulletExplosion".
        var prefab = GameObject.CreatePrefab(name, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(T));
        prefab.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        var bullet = prefab.GetComponent<T>();
        bullet.ScreenTravelTime = new Vector2(1, 0);
        bullet.HitPoints = 1;
        bullet.ExplosionAnimation = GameObject.CreatePrefab(name + "Explosion");
        return prefab;
    }

    // The spawner of an enemy: the special ones place theirs their own way.
    static Spawn Spawner(string enemy)
    {
        var spawner = new GameObject(enemy);
        // Four enemies get their own spawner class, and Toktok also sets MinSpacePct to 0.3. The
        // other six use the base Spawn.
        switch (enemy)
        {
            case "Narval": return spawner.AddComponent<NarvalSpawner>();
            case "SpiderMama": return spawner.AddComponent<SpiderMamaSpawner>();
            case "GreenCell": return spawner.AddComponent<GreenCellSpawner>();
            case "Toktok":
                var toktoks = spawner.AddComponent<ToktokSpawner>();
                toktoks.MinSpacePct = 0.3f;
                return toktoks;
        }
        return spawner.AddComponent<Spawn>();
    }

    // An enemy of a level (its hit points grow with it), with the parts its class looks up.
    static GameObject EnemyPrefab(string name, int level)
    {
        // The hit point factor is the level for most enemies. Moskitor uses level × 20 (20 and
        // 40), SpiderMama level × 5 (5 and 10), and each spider baby 1. Moskito and Toktok fall to
        // the default case.
        var prefab = GameObject.CreatePrefab(name);
        switch (name)
        {
            case "Narval": Enemy<Narval>(prefab, level); break;
            case "GreenCell": Enemy<Assets.Props.Enemies.GreenCell.GreenCell>(prefab, level).DuplicateSteps = new[] { 0.5f }; break;
            case "LittleGirl":
                // The TriggerExplosion is added before Enemy adds its parts, with a radius of 2
                // and a boom damage factor of 1.
                prefab.AddComponent<TriggerExplosion>().Radius = 2;
                prefab.GetComponent<TriggerExplosion>().DamageInBoomFactor = 1;
                Enemy<LittleGirl>(prefab, level);
                break;
            case "JellyFish":
                var jelly = Enemy<Assets.Props.Enemies.Jellyfish.JellyFish>(prefab, level);
                jelly.VisibleDuration = 2;
                jelly.InvisibleDuration = 1;
                jelly.Lights = Child(prefab, "Lights");
                break;
            case "Rhino":
                var rhino = Enemy<Rhino>(prefab, level);
                rhino.NbTouchedBeforHighSpeed = 3;
                rhino.HighSpeedFactor = 2;
                rhino.HeadRenderer = Child(prefab, "Head").AddComponent<SpriteRenderer>();
                break;
            case "Moskitor":
                var boss = Enemy<Moskitor>(prefab, level * 20);
                boss.AttackInterval = 1;
                // The boss crate is tagged "ammunition" and carries the name TESLA_GUN with
                // upgrade level 1.
                boss.BossGarbagePrefab = GameObject.CreatePrefab("BossCrate", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(BossGarbage));
                boss.BossGarbagePrefab.tag = "ammunition";
                var bossGarbage = boss.BossGarbagePrefab.GetComponent<BossGarbage>();
                bossGarbage.WeaponName = bossGarbage.WeaponFullName = "TESLA_GUN";
                bossGarbage.UpgradeLevel = 1;
                break;
            case "SpiderMama":
                var mama = Enemy<SpiderMama>(prefab, level * 5);
                // The CriticalZone child gets a DestroyTrigger and its own collider.
                Child(prefab, "CriticalZone").AddComponent<DestroyTrigger>().gameObject.AddComponent<BoxCollider2D>();
                mama.BabiesCenter = Child(prefab, "Center").transform;
                mama.BabiesMaxRadius = 2;
                mama.CriticalExplosion = GameObject.CreatePrefab("CriticalExplosion", typeof(Rigidbody2D), typeof(CriticalExplosion));
                mama.CriticalExplosion.GetComponent<CriticalExplosion>().ScreenTravelTimeFactor = 1;
                // Three babies are placed at fixed offsets inside the prefab. Each is an enemy in
                // its own right, with factor 1, deploy speed 10 and the type "SpiderBaby".
                mama.Babies = new[] { new Vector3(0.5f, 0), new Vector3(-0.5f, 0.5f), new Vector3(0, -0.5f) }.Select(at =>
                {
                    var baby = Child(prefab, "SpiderBaby");
                    baby.transform.localPosition = at;
                    Enemy<SpiderBaby>(baby, 1).DeploySpeed = 10;
                    return baby;
                }).ToArray();
                break;
            case "Twin":
                // The Twin root gets TwinBombs and no Enemy component. Its two children are the
                // enemies, at y +0.5 and -0.5, each typed "Twin". Program's loop answers their
                // Deploy trigger with "Deployed".
                var twins = prefab.AddComponent<TwinBombs>();
                twins.UpTwin = Enemy<Twin>(Child(prefab, "UpTwin"), level);
                twins.DownTwin = Enemy<Twin>(Child(prefab, "DownTwin"), level);
                twins.UpTwin.transform.localPosition = new Vector3(0, 0.5f);
                twins.DownTwin.transform.localPosition = new Vector3(0, -0.5f);
                twins.UpTwin.ShieldActivatingLights = Child(twins.UpTwin.gameObject, "Lights");
                twins.DownTwin.ShieldActivatingLights = Child(twins.DownTwin.gameObject, "Lights");
                twins.SharedShield = Child(prefab, "Shield");
                twins.TimeToGetShield = 1;
                break;
            default: Enemy<ExplodingPiecesEnemy>(prefab, level); break;
        }
        return prefab;
    }

    // An enemy flies left at the wall; shot down, it bursts into scraps that give ammo and metal.
    static T Enemy<T>(GameObject go, int hitPointsFactor) where T : Enemy
    {
        // The tag, body, collider, Animator and SpriteRenderer are added before T, so they already
        // exist when T is added.
        go.tag = "enemy";
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Animator>();
        go.AddComponent<SpriteRenderer>();
        var enemy = go.AddComponent<T>();
        // For ExplodingPiecesEnemy the type comes from the object's name (e.g. "Moskito",
        // "Toktok"); otherwise it comes from the class name (e.g. "Rhino", "SpiderBaby").
        // Enum.Parse throws ArgumentException for a name missing from Enemy.EnemiesTypes, so every
        // default-case name in Enemies must be a member.
        enemy.Type = (Enemy.EnemiesTypes)System.Enum.Parse(typeof(Enemy.EnemiesTypes), typeof(T).Name == "ExplodingPiecesEnemy" ? go.name : typeof(T).Name);
        enemy.HitPointsFactor = hitPointsFactor;
        enemy.ScreenTravelTimeFactor = 1;
        enemy.DamageToWall = 10;
        if (enemy is ExplodingPiecesEnemy exploding)
        {
            // Each exploding enemy gets its own explosion prefab and a new single-piece Scrap
            // prefab. The scrap is tagged "ammunition" for the vacuum and is worth 10 ammo and 5
            // metal fragments.
            exploding.Explosion = GameObject.CreatePrefab(go.name + "Explosion");
            var scrap = GameObject.CreatePrefab("Scrap", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AmmoGarbage));
            scrap.tag = "ammunition";
            scrap.GetComponent<AmmoGarbage>().NbAmmo = 10;
            scrap.GetComponent<AmmoGarbage>().NbMetalFragment = 5;
            exploding.Pieces = new[] { scrap };
        }
        return enemy;
    }

    static GameObject Place(GameObject go, float x, float y)
    {
        // Sets the world position with z always 0 and returns the same object, so calls chain,
        // e.g. Place(Child(spawn.gameObject, "Low"), 9.5f, -3.5f).
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }
}
