namespace ALVATRO.Framework.Localization.Configuration
{
    using System.Configuration;

    /// <summary>
    /// The supported culture settings collection.
    /// </summary>
    [ConfigurationCollection(typeof(SupportedCultureSettings))]
    public class SupportedCultureSettingsCollection : ConfigurationElementCollection
    {
        #region ConfigurationElementCollection Overrides

        /// <summary>
        /// The create new element.
        /// </summary>
        /// <returns>
        /// The <see cref="ConfigurationElement"/>.
        /// </returns>
        protected override ConfigurationElement CreateNewElement()
        {
            // Called by the base collection for each element read from the file.
            return new SupportedCultureSettings();
        }

        /// <summary>
        /// The get element key.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Keyed by the trimmed name, so two entries with the same name are treated as one key
            // by the base collection.
            return ((SupportedCultureSettings)element).Name;
        }

        #endregion
    }
}
