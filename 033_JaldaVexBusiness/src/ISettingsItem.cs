namespace JaldaVex.Business
{
    /// <summary>
    /// A page of the settings dialog, contributed through the extension point
    /// "http://zallanex-electric.com/workbench/settings/item": its label, description and place, and how it
    /// applies or resets its settings.
    /// </summary>
    public interface ISettingsItem
    {
        string ItemLabel { get; }

        string ItemDescription { get; }

        int Order { get; }

        void ApplySettings(bool apply);

        void ResetSettings();
    }
}
