using System.Collections.Generic;
using System.Management;

namespace Meg407Flash;

internal static partial class ComPorts
{
    /// <summary>
    /// Asks WMI for the device names of the serial ports, such as "USB-SERIAL CH340 (COM3)",
    /// keyed by port name. Where WMI fails (Mono has none) the result is empty.
    /// </summary>
    private static Dictionary<string, string> ReadFriendlyNames()
    {
        var names = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        try
        {
            using var searcher = new ManagementObjectSearcher(
                "SELECT Name FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'");
            foreach (ManagementBaseObject device in searcher.Get())
            {
                string name = device["Name"] as string ?? "";
                var match = ComInName.Match(name);
                if (match.Success) names[match.Groups[1].Value] = name;
            }
        }
        catch { /* no WMI: List() shows plain port names */ }
        return names;
    }
}
