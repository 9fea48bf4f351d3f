using System.IO;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Meg407Flash.Tests;

/// <summary>Points the settings file (XDG_DATA_HOME under Mono) at a temporary folder.</summary>
internal static class Sandbox
{
    private static readonly string Dir = Path.Combine(Path.GetTempPath(), "Meg407Flash.Tests." + System.Guid.NewGuid().ToString("N"));

    static Sandbox() => System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", Dir);

    public static string SettingsFile => Path.Combine(Dir, "Meg407Flash", "settings.txt");

    public static void Reset()
    {
        if (File.Exists(SettingsFile)) File.Delete(SettingsFile);
    }
}
