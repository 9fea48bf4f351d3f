/*
 * Applies one shared look to a WinForms control tree: a bold font and a fixed colour palette.
 * ApplyTo is the entry point; it sets a form's title, then ApplyTree walks every descendant and
 * styles each by its control type.
 */
namespace Meg407Flash;

internal static class UiStyle
{
    /// <summary>
    /// A single Font instance, bold at MinimumPointSize points, is assigned to every control that
    /// ApplyTree visits.
    /// </summary>
    public static readonly Font Text = new("Segoe UI", MinimumPointSize, FontStyle.Bold, GraphicsUnit.Point);
    public static readonly Color FormBack = Color.FromArgb(214, 220, 228);
    public static readonly Color Surface = Color.White;
    public static readonly Color Ink = Color.FromArgb(12, 16, 22);
    public static readonly Color ButtonFace = Color.FromArgb(248, 250, 252);
    public static readonly Color ButtonHot = Color.FromArgb(220, 228, 238);
    public static readonly Color Border = Color.FromArgb(28, 36, 48);
    public static readonly Color LogBack = Color.FromArgb(18, 22, 28);
    public static readonly Color LogInk = Color.FromArgb(220, 230, 220);
    public static readonly Color LogPass = Color.FromArgb(80, 220, 120);
    public static readonly Color LogFail = Color.FromArgb(255, 72, 72);

    public const float MinimumPointSize = 16F;
    /// <summary>
    /// Only controls already in the tree when this runs are styled. Controls added afterwards keep
    /// their default look unless this is called again.
    /// </summary>
    public static void ApplyTo(Control root)
    {
        if (root is Form form)
        {
            form.Text = RevisionHistory.TitleBar;
        }
        ApplyTree(root);
    }

    static void ApplyTree(Control control)
    {
        control.Font = Text;
        // The first matching case wins. Subclasses such as LinkLabel fall into their base type's
        // case. Controls matching no case get only the font.
        switch (control)
        {
            case Form form:
                form.BackColor = FormBack;
                form.ForeColor = Ink;
                break;
            case TextBox text:
                text.BackColor = Surface;
                text.ForeColor = Ink;
                text.BorderStyle = BorderStyle.FixedSingle;
                break;
            case ComboBox combo:
                combo.BackColor = Surface;
                combo.ForeColor = Ink;
                break;
            case RichTextBox log:
                log.BackColor = LogBack;
                log.ForeColor = LogInk;
                log.BorderStyle = BorderStyle.FixedSingle;
                break;
            case Button button:
                // Visual-style drawing is turned off and flat style is set so that BackColor and
                // the FlatAppearance border and hover colours actually show.
                button.UseVisualStyleBackColor = false;
                button.FlatStyle = FlatStyle.Flat;
                button.BackColor = ButtonFace;
                button.ForeColor = Ink;
                button.FlatAppearance.BorderColor = Border;
                button.FlatAppearance.BorderSize = 2;
                button.FlatAppearance.MouseOverBackColor = ButtonHot;
                break;
            case Label label:
                // A transparent label lets its parent's background show through, for example
                // FormBack on a form.
                label.BackColor = Color.Transparent;
                label.ForeColor = Ink;
                break;
        }
        // Recursion goes depth first, so every nested child is styled, including those inside
        // panels and group boxes.
        foreach (Control child in control.Controls)
        {
            ApplyTree(child);
        }
    }
}
