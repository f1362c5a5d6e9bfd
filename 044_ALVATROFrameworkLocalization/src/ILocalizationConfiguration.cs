namespace ALVATRO.Framework.Localization
{
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Configuration for the localization.
    /// </summary>
    public interface ILocalizationConfiguration
    {
        /// <summary>
        /// Gets the supported cultures.
        /// </summary>
        IEnumerable<CultureInfo> SupportedCultures { get; }
    }
}
