namespace Meg407Flash;

internal static class RevisionHistory
{
    /// <summary>The program's name and version, for the window's title bar.</summary>
    public const string TitleBar = "Meg407Flash 1.0";
}
