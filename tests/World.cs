using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's world is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world with a fresh save folder, and drives the example's
/// scenes as its commands do. A test fails if any script threw on the way.</summary>
public abstract class World : IDisposable
{
    readonly StringWriter log = new StringWriter();

    protected World()
    {
        Host.Clear();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Console.SetOut(log);
        Scenes.Register();
    }

    protected string Log { get { return log.ToString(); } }
    protected static Manager M { get { return Manager.instance; } }

    protected static void Load(string scene) { Program.Run("load " + scene); }
    protected static void Click(string name) { Program.Run("click " + name); }
    protected static void Wait(float seconds) { Host.Run(seconds); }
    protected static bool Active(string name) { return GameObject.Find(name) != null; }
    protected static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    protected int Count(string line)
    {
        return Log.Split(line).Length - 1;
    }

    public void Dispose()
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Equal(0, Host.errors);
    }
}
