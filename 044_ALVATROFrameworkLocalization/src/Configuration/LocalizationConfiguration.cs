/*
 * Reads the culture names listed in the "localization" configuration section and turns them into
 * CultureInfo objects. The base class is given the section name and supplies Section, which the
 * property reads again on every access.
 */
namespace ALVATRO.Framework.Localization.Configuration
{
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.Linq;

    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.Configuration.ConfigurationAccessor;
    using ALVATRO.ToolPattern.Logging;

    /// <summary>
    /// The localization configuration.
    /// </summary>
    public class LocalizationConfiguration : ConfigurationBase<LocalizationConfigurationSection>, ILocalizationConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizationConfiguration"/> class.
        /// </summary>
        /// <param name="configurationAccessor">
        /// The configuration accessor.
        /// </param>
        public LocalizationConfiguration(IConfigurationAccessor configurationAccessor)
             : base(configurationAccessor, "localization", true)
        {
        }

        #region Interface Implementations

        /// <summary>
        /// Gets the supported cultures.
        /// </summary>
        public IEnumerable<CultureInfo> SupportedCultures
        {
            get
            {
                var sc = this.Section.SupportedCultures;
                // A missing collection yields an empty sequence rather than null, so callers can
                // enumerate without checking.
                if (sc == null)
                {
                    return Enumerable.Empty<CultureInfo>();
                }

                var found = new List<CultureInfo>();
                foreach (SupportedCultureSettings item in sc)
                {
                    try
                    {
                        // GetCultureInfo throws CultureNotFoundException for a name the runtime
                        // does not recognise.
                        found.Add(CultureInfo.GetCultureInfo(item.Name));
                    }
                    catch (CultureNotFoundException ex)
                    {
                        // An unrecognised name is logged and skipped, so the valid entries after
                        // it are still returned.
                        Logger.Error(13, string.Format(Messages.CultureNotFound, item.Name), exception: ex);
                    }
                }

                // The list is rebuilt on each get, so each call returns a new array and logs bad
                // names again.
                return found.ToArray();
            }
        }

        #endregion
    }
}
