using System.IO;

namespace Meg407Flash.Tests;

public class AppSettingsTests
{
    [Fact]
    public void EachValueReadsBackAndWritingOneKeepsTheOther()
    {
        Sandbox.Reset();
        Assert.Equal("", AppSettings.LastPort);
        Assert.Equal("", AppSettings.LastAppPath);

        AppSettings.LastPort = "COM5";
        AppSettings.LastAppPath = "/tmp/app.bin";

        Assert.Equal("COM5", AppSettings.LastPort);
        Assert.Equal("/tmp/app.bin", AppSettings.LastAppPath);
    }

    [Fact]
    public void ReadAllKeepsValuesWholeSkipsKeylessLinesAndKeepsTheLastOfARepeatedKey()
    {
        Sandbox.Reset();
        Assert.Equal("", AppSettings.LastPort); // creates the folder
        File.WriteAllLines(Sandbox.SettingsFile, new[] { "=orphan", "LastPort=COM1", "LastAppPath=a=b.bin", "LastPort=COM2" });

        Assert.Equal("COM2", AppSettings.LastPort);
        Assert.Equal("a=b.bin", AppSettings.LastAppPath);
        AppSettings.LastAppPath = "c.bin";
        Assert.Equal(new[] { "LastPort=COM2", "LastAppPath=c.bin" }, File.ReadAllLines(Sandbox.SettingsFile));
    }
}
