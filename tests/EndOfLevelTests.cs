/*
 * Drives a built game scene through the end of a level and checks what the end screen shows and
 * what the story saves. BuildLevel writes a one-wave level file, assembles the scene inside
 * Host.Build and then hooks the game-completed event. PlayAndKillTheWaves recycles 7 metal and
 * kills every enemy until the end screen turns on. The win test follows the end screen's counters,
 * skips them, takes in its crates and then restarts into the next level to see the medal and metal
 * kept. The other tests reuse the same scene for a fallen wall, the wall's sprites and repairs,
 * and the last level's completion.
 */
using System.IO;
using System.Linq;
using Assets.Props.Player;
using UnityEngine;
using Xunit;

// The end of a level, its marks and its metal.
public class EndOfLevelTests : GameTest
{
    /// <summary>
    /// Winning FirstLevel is expected to select SecondLevel; only winning LastLevel fires game
    /// completion.
    /// </summary>
    private const string FirstLevel = "main_wall_1", SecondLevel = "main_wall_2", LastLevel = "north_wall_3";

    private EndGameUI _end;
    private MarksGenerator _marks;
    /// <summary>
    /// Set only by the handler hooked at the end of BuildLevel, so it stays false unless
    /// GameCompleted fires.
    /// </summary>
    private bool _gameCompleted;

    // The game scene as it would hold the parts the end of a level runs through; the level file,
    // as downloaded, holds one wave of two enemies.
    private void BuildLevel(string level)
    {
        LevelSelector.SelectedLevel = level;
        // Written under the level's own name in the persistent data path; its one wave asks for 2
        // Moskitos.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, level + ".json"),
            "[{\"enemy\":\"Moskito\",\"start\":0,\"end\":1,\"quantity\":2}]");
        var enemy = GameObject.CreatePrefab("Moskito", typeof(Enemy));
        enemy.GetComponent<Enemy>().HitPointsFactor = 1;
        Host.RegisterScene(Navigation.N_Game, () => { });
        Host.Build(() =>
        {
            new GameObject("Stats").AddComponent<Stats>();
            Scenes.BuildNavigation();
            new GameObject("Story").AddComponent<InGameStory>();
            new GameObject("GameCompleted").AddComponent<GameCompleted>();
            new GameObject("Gravity").AddComponent<RotatingGravity>();
            new GameObject("Input").AddComponent<Assets.Input.AutoInput>();
            // The ship stands off the dock: the end screen's crates are left for the test to take in.
            var ship = Scenes.BuildShip(null);
            ship.transform.position = new Vector3(-6.5f, 2);
            new GameObject("Handle").AddComponent<SpaceShipHandle>().Player = ship;
            Scenes.BuildWall(null);

            var spawner = new GameObject("Spawner").AddComponent<YAMGEnemiesSpawn>();
            var spawn = new GameObject("Moskito").AddComponent<Spawn>();
            spawn.transform.parent = spawner.transform;
            spawn.Items = new[] { enemy };
            spawn.LowerBound = new GameObject("SpawnLow");
            spawn.UpperBound = new GameObject("SpawnHigh");

            // Two marks with metal 3 and 5; the won level earns only Away, so the marks add 3
            // metal to the medal's 20.
            _marks = new GameObject("Marks").AddComponent<MarksGenerator>();
            var away = _marks.gameObject.AddComponent<AwayMark>();
            away.Name = "Away";
            away.MetalValue = 3;
            var justInTime = _marks.gameObject.AddComponent<JustInTimeMark>();
            justInTime.Name = "Just in time";
            justInTime.MetalValue = 5;

            // The end screen gets the marks generator so its marks counters can read the earned
            // marks.
            _end = Scenes.BuildEndScreen(null, _marks);
            new GameObject("WinOrLoss").AddComponent<WinOrLossController>().EndGameUI = _end;
        });
        // Hooked after Host.Build, once the scene's GameCompleted.Instance exists.
        GameCompleted.Instance.OnGameCompleted += () => _gameCompleted = true;
    }

    // The ship vacuums 7 metal, then every enemy of the waves is shot down.
    private void PlayAndKillTheWaves()
    {
        var scrap = GameObject.CreatePrefab("Scrap", typeof(MetalGarbage)).GetComponent<MetalGarbage>();
        // These 7 metal come back in the final total, 7 + 23 = 30.
        scrap.NbMetal = 7;
        Host.Step();
        Recycler.Instance.Recycle(scrap);
        Host.RunFor(1.5f);
        foreach (var enemy in Object.FindObjectsOfType<Enemy>())
            enemy.Touched(enemy.HitPoints);
        // Fails the test unless the end screen is active within the limit.
        Assert.True(Host.RunUntil(() => _end.gameObject.activeSelf, 100));
    }

    [Fact]
    public void EndOfLevel_WavesKilledWinTheMedalSaveItWithTheMetalCountTheMarksAndOfferTheNextLevel()
    {
        BuildLevel(FirstLevel);
        PlayAndKillTheWaves();
        Assert.True(_end.Victory);
        // No enemy reached the wall, so its health stays at the full 100.
        Assert.Equal(100, MainBase.FinalBaseHealth);
        Assert.Equal(LevelSelector.Completion.GOLD, Story.Instance.LevelCompletion(Story.Instance.FindLevel(FirstLevel)));
        // Skipped in the second between the shield's count and its medal's metal: counted once.
        var medal = (TextIncrease)_end.MedalCounter;
        // Waits for the shield's count to read 100 % and skips at that moment, between the count
        // and the medal's metal.
        Assert.True(Host.RunUntil(() => medal.TextUI.text == "100 %", 1000));
        medal.Skip();
        Assert.True(Host.RunUntil(() => _end.MedalCounter.Done && _end.IGBCounter.Done && _end.MarksCounter.Done && _end.MarksDescrCounter.Done, 1000));
        Assert.False(_end.GameOverText.activeSelf);
        Assert.Equal("100 %", medal.TextUI.text);
        Host.RunFor(1.1f);
        // After the skip the medal's metal still ends at 20, not 40, and 20 + 3 from the Away mark
        // gives 23.
        Assert.Equal(20, medal.MetalCounter.CurrentValue);
        Assert.Equal(20 + 3, _end.MedalCounter.MetalEarned + _end.MarksCounter.MetalEarned);
        Assert.Equal(new[] { "Away" }, _marks.GetEarnedMarks().Select(mark => mark.Name)); // the wall stood well above 10
        // FirstLevel is not the last level, so game completion must not fire.
        Assert.False(_gameCompleted);

        // After the skip the button panel stays hidden while crates remain; it turns on one step
        // after every crate is recycled and destroyed.
        _end.Skip();
        Host.RunFor(4);
        Assert.False(_end.ButtonPanel.activeSelf);
        foreach (var crate in Object.FindObjectsOfType<EndGameCrate>())
        {
            Recycler.Instance.Recycle(crate); // as the vacuum takes them
            Object.Destroy(crate.gameObject);
        }
        Host.Step();
        Assert.True(_end.ButtonPanel.activeSelf);
        // 7 metal from the scrap plus 23 from the medal and marks.
        Assert.Equal(7 + 23, Story.Instance.MetalAvailable);
        Assert.True(_end.PlayOrRetryButton.gameObject.activeSelf);
        Host.Step();
        _end.PlayOrRetryButton.PlayNextLevel();
        Assert.Equal(SecondLevel, LevelSelector.SelectedLevel);
        Assert.Empty(Host.Errors);

        // The second build reads the GOLD medal and the 30 metal back after a restart, so both
        // were saved.
        Restart();
        BuildLevel(SecondLevel);
        Host.Step();
        Assert.Equal(LevelSelector.Completion.GOLD, Story.Instance.LevelCompletion(Story.Instance.FindLevel(FirstLevel)));
        Assert.Equal(7 + 23, Story.Instance.MetalAvailable);
    }

    [Fact]
    public void EndOfLevel_TheWallFallsLosesSavesNoMedalAndOffersRetry()
    {
        BuildLevel(FirstLevel);
        Host.RunFor(0.5f);
        // Two hits of 60 take 120 from a wall of 100; FinalBaseHealth is expected to read 0 rather
        // than -20.
        MainBase.Instance.Damage(60); // as the enemies reaching it do
        MainBase.Instance.Damage(60);
        // Two steps let the fall reach the end screen.
        Host.Step(2);

        Assert.True(_end.gameObject.activeSelf);
        Assert.False(_end.Victory);
        Assert.Equal(0, MainBase.FinalBaseHealth);
        Assert.Equal(LevelSelector.Completion.INCOMPLETE, Story.Instance.LevelCompletion(Story.Instance.FindLevel(FirstLevel)));
        Assert.True(_end.GameOverText.activeSelf);
        // A loss shows the game-over text and the button panel, but hides the central panel and
        // PlayOrRetryButton.
        Assert.False(_end.CentralPanel.activeSelf);
        Assert.True(_end.ButtonPanel.activeSelf);
        Assert.False(_end.PlayOrRetryButton.gameObject.activeSelf);
        Assert.False(_gameCompleted);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Wall_CountsTheHitsShowsItsStateAndTheTechCrewRepairsItUnlessFallen()
    {
        BuildLevel(FirstLevel);
        Host.Step();
        var wall = Object.FindObjectOfType<WallDamage>();
        // Regains 10 per second: 100 - 30 = 70 shows wall75; 1.1 s later about 81 shows wall100.
        MainBase.Instance.RegenOverTime = 10;
        MainBase.Instance.Damage(30);
        Assert.Equal(30, Stats.Instance.GetWallDamage());
        Assert.Equal("wall75", wall.WallSprite.sprite.name);
        Host.RunFor(1.1f);
        Assert.Equal("wall100", wall.WallSprite.sprite.name);
        Assert.InRange(MainBase.Instance.Health, 80, 82);

        // 100 more damage brings the wall to 0, and a second later it is still 0: no repair once
        // fallen.
        MainBase.Instance.Damage(100);
        Host.RunFor(1);
        Assert.Equal(0, MainBase.Instance.Health);
        Assert.Equal("wall00", wall.WallSprite.sprite.name);
    }

    [Fact]
    public void GameCompleted_WinningTheLastLevelCompletesTheGame()
    {
        BuildLevel(LastLevel);
        PlayAndKillTheWaves();
        Assert.True(_end.Victory);
        Assert.True(_gameCompleted);
    }
}
