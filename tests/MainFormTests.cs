using System.Linq;

namespace Meg407Flash.Tests;

public class MainFormTests
{
    private static MainForm Start()
    {
        var form = new MainForm();
        form.Show();
        return form;
    }

    private static string[] Listed(MainForm form) =>
        form.PortList.Items.Cast<ComPortItem>().Select(i => i.PortName).ToArray();

    [Fact]
    public void StartShowsTitlePortsAndThatNoCh340WasFound()
    {
        Sandbox.Reset();
        using var form = Start();

        Assert.Equal(RevisionHistory.TitleBar, form.Text);
        Assert.Equal(ComPorts.List().Select(i => i.PortName), Listed(form));
        Assert.Equal("No CH340 port found", form.LogBox.Lines[0]);
        form.LogBox.Select(0, 1);
        Assert.Equal(UiStyle.LogFail, form.LogBox.SelectionColor);

        form.RefreshButton.PerformClick();
        Assert.Equal(ComPorts.List().Select(i => i.PortName), Listed(form));
        Assert.Equal("No CH340 port found", form.LogBox.Lines[1]);
    }

    [Fact]
    public void StartShowsTheLastPortAndAppFileAndChoicesAreStored()
    {
        Sandbox.Reset();
        string port = ComPorts.List().Last().PortName;
        AppSettings.LastPort = port;
        AppSettings.LastAppPath = "/tmp/app.bin";
        using var form = Start();

        Assert.Equal(port, ((ComPortItem)form.PortList.SelectedItem).PortName);
        Assert.Equal("/tmp/app.bin", form.AppPath.Text);

        form.PortList.SelectedIndex = form.PortList.Items.Add(new ComPortItem { PortName = "COM42" });
        form.AppPath.Text = "/tmp/other.bin";
        Assert.Equal("COM42", AppSettings.LastPort);
        Assert.Equal("/tmp/other.bin", AppSettings.LastAppPath);
    }

    [Fact]
    public void StartSelectsTheFirstPortWhereTheLastOneIsGone()
    {
        Sandbox.Reset();
        AppSettings.LastPort = "COM99";
        using var form = Start();

        Assert.Equal(0, form.PortList.SelectedIndex);
        Assert.Equal("COM99", AppSettings.LastPort);
    }
}
