/*
 * Gives each test a fresh copy of the DATA folder as the current directory, with Console output
 * caught in Output, and undoes both in Dispose. The constructor also sets timeScale to 1, releases
 * the keys the tests use and registers the scenes, so one test's pause or held key does not carry
 * into the next. Tests run one at a time because these settings are process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test works on its own copy of DATA in a temporary folder made the current
/// directory, with what the game prints caught in Output.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string home = Directory.GetCurrentDirectory();
    readonly string work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    protected GameTest()
    {
        var data = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(data, "DATA"))) data = Path.GetDirectoryName(data);
        Copy(Path.Combine(data, "DATA"), Path.Combine(work, "DATA"));
        Directory.SetCurrentDirectory(work);
        Console.SetOut(Output);
        Time.timeScale = 1;
        foreach (var key in new[] { "w", "a", "s", "d", "leftShift", "e", "enter", "escape" }) UnityEngine.InputSystem.Keyboard.current.Release(key);
        Scenes.Register();
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
    }

    protected static string ConfigLine(int index) => File.ReadAllLines("DATA/config/main.txt")[index];

    protected static void Run(string command) => Program.Run(command.Split(' '));

    protected static T Get<T>(string path) => Program.Find(path).GetComponent<T>();

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.SetCurrentDirectory(home);
        Directory.Delete(work, true);
    }
}
