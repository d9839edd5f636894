using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh engine world for each test: its own PlayerPrefs folder and the start's build list.
public abstract class TestWorld : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected TestWorld()
    {
        Directory.CreateDirectory(dataPath);
        Engine.Reset(dataPath);
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }
}
