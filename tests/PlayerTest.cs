using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player in-process on a script, as `dotnet run --project player` does, in a fresh data folder and home.</summary>
public abstract class PlayerTest
{
    protected const string ToTitle = "wait 3\nkey\nwait 2\n";
    protected const string ToLevelSelect = ToTitle + "click PlayButton\nwait 2\n";
    protected const string ToGameplay = ToLevelSelect + "click PaintingCurrent\nwait 4\n";
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;
    protected readonly string home = Directory.CreateTempSubdirectory().FullName;

    protected string Play(string script, params string[] args)
    {
        Environment.SetEnvironmentVariable("HOME", home);
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Player.Run(new StringReader(script), args.Concat(new[] { "--data", data }).ToArray()); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>A first start sets the save up; the keys given are then saved for the next start.</summary>
    protected void Saved(params (string key, object value)[] keys)
    {
        Play("");
        foreach (var (key, value) in keys)
        {
            if (value is bool b) FBPP.SetBool(key, b);
            else if (value is int i) FBPP.SetInt(key, i);
            else FBPP.SetString(key, (string)value);
        }
    }

    /// <summary>What each `show` printed, up to the next one.</summary>
    protected static string[] Shows(string output) => output.Split("\nscene ").Skip(1).ToArray();

    protected static string Cats(int count) => string.Concat(Enumerable.Range(0, count).Select(i => $"click Cat{i}\n"));
}
