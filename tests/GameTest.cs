using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine's stand-in afresh, with a saved-data folder of its own.
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Application.DataPath = DataPath;
        Host.Restart();
        UnityEngine.Random.InitState(1);
    }

    // A program stop and start: the objects go, the saved data stays.
    protected void Restart()
    {
        Host.Restart();
    }

    public virtual void Dispose()
    {
        Host.Restart();
        Application.DataPath = null;
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }
}
