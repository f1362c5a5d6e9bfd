namespace ALVATRO.Modules.Settings.Extensibility
{
    /// <summary>
    /// A settings category contributed to the settings dialog; the Options button is enabled while one is.
    /// </summary>
    public interface ISettingsCategory
    {
    }
}
