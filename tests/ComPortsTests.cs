using System.IO.Ports;
using System.Linq;

namespace Meg407Flash.Tests;

public class ComPortsTests
{
    [Fact]
    public void ListGivesEachPortOnceWithItsPlainNameWhereThereIsNoDeviceName()
    {
        var items = ComPorts.List();

        var ports = SerialPort.GetPortNames().Distinct().ToList();
        Assert.Equal(ports.Count, items.Count);
        foreach (string port in ports)
        {
            var item = Assert.Single(items, i => i.PortName == port);
            Assert.Equal(port, item.Friendly);
            Assert.False(item.IsCh340);
        }
    }

    [Fact]
    public void ToStringAddsTheFriendlyTextOnlyWhereItDiffers()
    {
        Assert.Equal("COM3", new ComPortItem { PortName = "COM3" }.ToString());
        Assert.Equal("COM3", new ComPortItem { PortName = "COM3", Friendly = "COM3" }.ToString());
        Assert.Equal("COM3  USB-SERIAL CH340 (COM3)", new ComPortItem { PortName = "COM3", Friendly = "USB-SERIAL CH340 (COM3)" }.ToString());
    }

    [Fact]
    public void ProbeSkipsOtherPortsAndReportsAnUnopenableCh340AsSilent()
    {
        var other = new ComPortItem { PortName = "/dev/no-such-port", HasMegTraffic = true };
        var ch340 = new ComPortItem { PortName = "/dev/no-such-port", IsCh340 = true, HasMegTraffic = true };

        ComPorts.ProbeCh340Traffic(new() { other, ch340 });

        Assert.True(other.HasMegTraffic);
        Assert.False(ch340.HasMegTraffic);
    }
}
