namespace Meg407Flash.Tests;

public class UiStyleTests
{
    [Fact]
    public void ApplyToSetsTheTitleAndStylesNestedControls()
    {
        using var form = new Form();
        var panel = new Panel();
        var log = new RichTextBox();
        var button = new Button();
        panel.Controls.Add(log);
        panel.Controls.Add(button);
        form.Controls.Add(panel);

        UiStyle.ApplyTo(form);

        Assert.Equal(RevisionHistory.TitleBar, form.Text);
        Assert.Equal(UiStyle.LogBack, log.BackColor);
        Assert.Equal(UiStyle.LogInk, log.ForeColor);
        Assert.Equal(FlatStyle.Flat, button.FlatStyle);
        Assert.Equal(UiStyle.Border, button.FlatAppearance.BorderColor);
    }
}
