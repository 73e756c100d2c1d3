/*
 * Drives the built game as a separate process for end-to-end tests. Each Player owns a fresh
 * temporary PlayerPrefs file, seeds it, and points the child process at it through an environment
 * variable. Commands go in on standard input. Show reads back everything up to the next "---"
 * marker, Quit drains what is left, and Output keeps every line across restarts. The static
 * helpers parse screen lines and build saved-value lines for the seed text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the built start as a user does: its own PlayerPrefs file, commands typed on standard input,
/// what it prints read back.
/// </summary>
public class Player : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps parallel players from sharing saved values.
    /// </summary>
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    public readonly List<string> Output = new List<string>();
    Process process;

    public Player(string saved = "", int scene = 0, string host = null, string culture = null)
    {
        // The file must exist before the process starts, so the seed is written first.
        File.WriteAllText(Prefs, saved);
        Start(scene, host, culture);
    }

    public void Start(int scene = 0, string host = null, string culture = null)
    {
        // The scene number is the only command-line argument, and the build is expected beside the
        // test binaries.
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "Example.dll " + scene)
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        info.Environment["PLAYERPREFS_FILE"] = Prefs;
        if (host != null)
            info.Environment["UNITY_WWW_HOST"] = host;
        if (culture != null)
            info.Environment["LC_ALL"] = culture;
        // Calling Start again after Quit replaces the process but keeps the same prefs file and
        // Output, so a test can check what persisted.
        process = Process.Start(info);
    }

    public void Send(params string[] commands)
    {
        foreach (string command in commands)
            process.StandardInput.WriteLine(command);
    }

    /// <summary>What show prints, after all that the game printed before it.</summary>
    public List<string> Show()
    {
        Send("show");
        List<string> lines = new List<string>();
        for (string line = process.StandardOutput.ReadLine(); line != "---"; line = process.StandardOutput.ReadLine())
        {
            // A null line means the process closed its output before printing "---", so the error
            // carries all output so far to show why.
            Output.Add(line ?? throw new InvalidOperationException("the start ended: " + string.Join("\n", Output)));
            lines.Add(line);
        }
        return lines;
    }

    /// <summary>Ends the input and waits for the start to end.</summary>
    public void Quit()
    {
        process.StandardInput.Close();
        // Closing input first lets the game finish reading, so ReadToEnd does not block forever.
        Output.AddRange(process.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries));
        process.WaitForExit();
    }

    public void Dispose()
    {
        if (!process.HasExited)
            process.Kill();
        // The file is removed even when the process was killed.
        File.Delete(Prefs);
    }

    /// <summary>The pixel positions of a sprite on the floors.</summary>
    public static (int x, int y)[] Sprites(List<string> screen, string sprite) => screen
        .Select(l => l.Split(' ')).Where(p => p[0] == "sprite" && p[1].StartsWith("Floor") && p[2] == sprite)
        .Select(p => (int.Parse(p[3]), int.Parse(p[4]))).ToArray();

    /// <summary>
    /// One tab-separated key and value per line. For example, Saved("coins", 5) gives "coins\t5\n".
    /// </summary>
    public static string Saved(string key, object value) => key + "\t" + value + "\n";
    public static string Pets(int level, int count) => Saved("a1ag22a" + level, count);
    /// <summary>
    /// The invariant culture keeps the timestamp format the same whatever culture the test machine
    /// uses.
    /// </summary>
    public static string Ago(double seconds) => DateTime.Now.AddSeconds(-seconds).ToString(CultureInfo.InvariantCulture);
}
