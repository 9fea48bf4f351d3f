using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace Meg407Flash;

/// <summary>
/// One serial port in the GUI's port dropdown.
/// </summary>
internal sealed class ComPortItem
{
    public string PortName { get; init; } = "";     // e.g. "COM3"
    public string Friendly { get; init; } = "";     // e.g. "USB-SERIAL CH340 (COM3)"
    public bool   IsCh340  { get; init; }           // detected via friendly name
    public bool   HasMegTraffic { get; set; }       // optional: did the port send any startup bytes?

    public override string ToString()
    {
        // Render name plus friendly text for the dropdown row.
        if (string.IsNullOrEmpty(Friendly) || Friendly == PortName)
            return PortName;
        return $"{PortName}  {Friendly}";
    }
}

/// <summary>
/// Helpers for *listing* available serial ports with their hardware
/// friendly names so the dropdown can mark the CH340 (Meg407) entries.
/// </summary>
internal static partial class ComPorts
{
    private static readonly Regex ComInName = new(@"\((COM\d+)\)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Returns a list of COM ports combined with their hardware description.
    /// Ports without a description show their plain port name.
    /// </summary>
    public static List<ComPortItem> List()
    {
        var friendly = ReadFriendlyNames();   // Dictionary<portName, description>
        var result = new List<ComPortItem>();

        // Duplicate names from the port enumeration are collapsed, ignoring case, so each port
        // appears once.
        foreach (string portName in SerialPort.GetPortNames().Distinct(System.StringComparer.OrdinalIgnoreCase))
        {
            friendly.TryGetValue(portName, out var desc);
            desc ??= "";
            // A port counts as CH340 if either marker appears anywhere in its description, in any
            // case.
            bool ch340 = desc.IndexOf("CH340", System.StringComparison.OrdinalIgnoreCase) >= 0
                      || desc.IndexOf("1A86",  System.StringComparison.OrdinalIgnoreCase) >= 0;

            result.Add(new ComPortItem
            {
                PortName = portName,
                Friendly = string.IsNullOrEmpty(desc) ? portName : desc,
                IsCh340  = ch340,
            });
        }

        // Sort: CH340 first, then alphabetical by port name.
        result.Sort((a, b) =>
        {
            // Operands are swapped so true sorts before false. Names compare ordinally, so COM10
            // precedes COM2.
            int sortValue = b.IsCh340.CompareTo(a.IsCh340);
            if (sortValue != 0) return sortValue;
            return string.Compare(a.PortName, b.PortName, System.StringComparison.OrdinalIgnoreCase);
        });

        return result;
    }

    /// <summary>
    /// Probe each CH340 candidate for a Meg407 by opening it briefly and
    /// sniffing recent bytes. This just adds a small confidence indicator
    /// to the GUI.
    /// </summary>
    public static void ProbeCh340Traffic(List<ComPortItem> items)
    {
        // Blocks the calling thread at least 400 ms per CH340 port; other ports keep HasMegTraffic
        // unchanged.
        foreach (var item in items)
        {
            if (!item.IsCh340)
                continue;
            item.HasMegTraffic = PortLooksLikeMeg407(item.PortName);
        }
    }

    private static bool PortLooksLikeMeg407(string portName)
    {
        SerialPort? port = null;
        try
        {
            port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One)
            {
                ReadTimeout = 200,
                WriteTimeout = 200,
                DtrEnable = true,
                RtsEnable = true,
            };
            port.Open();
            // Give the device a moment to send its startup output, looking
            // for a known marker; any non-empty response also counts as
            // evidence of traffic.
            System.Threading.Thread.Sleep(400);
            // ReadExisting returns only what is already buffered and never waits, so the sleep
            // above sets the window.
            string blob = port.ReadExisting();
            if (blob.IndexOf(">RT", System.StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (blob.IndexOf(">PO", System.StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (blob.IndexOf("MEG407", System.StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (blob.IndexOf("MCODE", System.StringComparison.OrdinalIgnoreCase) >= 0) return true;
            // Any received byte counts, so a device with unrelated output also reports true.
            return blob.Length > 0;
        }
        catch
        {
            // A busy, vanished or unopenable port is reported as no traffic.
            return false;
        }
        finally
        {
            // Close failures are swallowed so Dispose still runs.
            try { port?.Close(); } catch { /* best-effort */ }
            port?.Dispose();
        }
    }
}
