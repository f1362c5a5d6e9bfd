namespace ALVATRO.ToolPattern.Presentation.Screens
{
    /// <summary>
    /// How a screen is laid out by default.
    /// </summary>
    public enum ScreenLayout
    {
        Docked
    }
}
