// Test helpers: a fresh prefs file, and runs of the player (player/) as its own process, as the
// program joins the game's code, from the Title scene with typed commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Commands that go from the Title to the Game scene once the opening is seen.</summary>
    public const string ToGame = "click Start\nwait 1\n";

    /// <summary>A fresh prefs file, which PlayerPrefs in the test process now reads and writes.</summary>
    public static string Prefs()
    {
        string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        PlayerPrefs.path = path;
        return path;
    }

    /// <summary>A fresh prefs file past the first launch: three syringes, the opening seen,
    /// character 0 unlocked, and the stage advanced to the given one.</summary>
    public static string Opened(int stage = 0)
    {
        string path = Prefs();
        for (int i = 0; i < 3; i++) DBHandler.AddDrugNum();
        DBHandler.SetDrugTime();
        DBHandler.OpeningLooked();
        DBHandler.CharaGet(0);
        for (int i = 0; i < stage; i++) DBHandler.AddCharaID();
        return path;
    }

    /// <summary>Saves the prefs that the test set, runs the player on them with the commands, reads
    /// back what the run saved, and returns what the player printed.</summary>
    public static string Run(string prefs, string commands, params string[] options)
    {
        PlayerPrefs.Save();
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        start.ArgumentList.Add("--prefs");
        start.ArgumentList.Add(prefs);
        foreach (string option in options) start.ArgumentList.Add(option);
        using Process process = Process.Start(start);
        process.StandardInput.Write(commands);
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.DoesNotContain("Exception", output);
        PlayerPrefs.path = prefs;
        return output;
    }

    /// <summary>The lines of a `show` for the object of that name, in order.</summary>
    public static string[] Lines(string output, string name)
    {
        return output.Split('\n').Where(line => line.StartsWith(name + " ")).ToArray();
    }

    /// <summary>A number after a word of a `show` line: its alpha or slider value, or with "at" its
    /// x (index 0) or y (index 1).</summary>
    public static float Value(string line, string word, int index = 0)
    {
        string[] words = line.Split(new[] { ' ', '(', ',', ')' }, StringSplitOptions.RemoveEmptyEntries);
        return float.Parse(words[Array.LastIndexOf(words, word) + 1 + index], System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The last `show` line for the object of that name, or null.</summary>
    public static string Last(string output, string name)
    {
        return Lines(output, name).LastOrDefault();
    }
}

/// <summary>The player's own start and commands in the test process, for the calls that no scene
/// makes; the start settings and the console are given back at the end.</summary>
public sealed class InProcess : IDisposable
{
    private readonly StringWriter m_Output = new StringWriter();
    private readonly TextWriter m_Console = Console.Out;
    private readonly string m_System = SystemInfo.operatingSystem;

    public InProcess(string prefs, params string[] options)
    {
        PlayerPrefs.Save();
        Console.SetOut(m_Output);
        Player.Program.Start(new[] { "--prefs", prefs }.Concat(options).ToArray());
    }

    public string Output { get { return m_Output.ToString(); } }

    public void Do(string commands)
    {
        foreach (string line in commands.Split('\n')) Player.Program.Command(line);
    }

    public void Dispose()
    {
        Console.SetOut(m_Console);
        SystemInfo.operatingSystem = m_System;
        Screen.width = 640;
        Screen.height = 1136;
    }
}
