namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Reads an appSettings entry through a configuration accessor, from the file it opens.
    /// </summary>
    public static class ConfigurationAccessorExtensions
    {
        /// <summary>
        /// Returns the value of the appSettings entry <paramref name="key"/>, or <c>null</c> when the
        /// file has no such entry.
        /// </summary>
        public static string AppSetting(this IConfigurationAccessor accessor, string key)
        {
            Requires.NotNull(accessor, "accessor");
            Requires.NotNullOrEmpty(key, "key");

            var setting = accessor.Configuration.AppSettings.Settings[key];
            return setting == null ? null : setting.Value;
        }
    }
}
