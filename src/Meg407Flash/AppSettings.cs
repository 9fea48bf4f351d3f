/*
 * Persists two string settings as key=value lines in a text file, holding no state in memory: each
 * property get reparses the whole file, and each set reads it, replaces one key and rewrites every
 * line. Read and write failures are swallowed.
 */
using System.Collections.Generic;
using System.IO;

namespace Meg407Flash;

/// <summary>
/// Persisted application settings, kept in a small text file under the
/// user's local application data folder.
///
/// File format (settings.txt) is simple `key=value` lines.
/// </summary>
internal static class AppSettings
{
    private static string FilePath()
    {
        string dir = Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
            "Meg407Flash");
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, "settings.txt");
    }

    private static Dictionary<string, string> ReadAll()
    {
        var dict = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        try
        {
            string path = FilePath();
            if (!File.Exists(path)) return dict;
            foreach (string line in File.ReadAllLines(path))
            {
                // Only the first '=' splits, so "a=b=c" gives key "a" and value "b=c"; lines
                // without '=' or with an empty key are skipped.
                int eq = line.IndexOf('=');
                if (eq > 0) dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
        catch { /* missing/corrupt file: start fresh */ }
        return dict;
    }

    private static void WriteKey(string key, string value)
    {
        try
        {
            // Rereading first keeps the other keys; duplicate keys in the file collapse to their
            // last value.
            var dict = ReadAll();
            dict[key] = value;
            var lines = new List<string>();
            foreach (var kv in dict) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(FilePath(), lines);
        }
        catch { /* settings are best-effort */ }
    }

    public static string LastPort
    {
        // A missing key yields an empty string, not null.
        get => ReadAll().TryGetValue("LastPort", out var v) ? v : "";
        set => WriteKey("LastPort", value);
    }

    public static string LastAppPath
    {
        get => ReadAll().TryGetValue("LastAppPath", out var v) ? v : "";
        set => WriteKey("LastAppPath", value);
    }
}
