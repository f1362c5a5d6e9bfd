/*
 * Builds a localization provider from a temporary configuration file and stub resources. The stub
 * answers each lookup with "culture:name", so the facts can read which culture produced a value.
 * The facts check that supported cultures come from the file in order with whitespace trimmed.
 * They also check that localized data raises a property change and yields the new culture's text
 * when the provider's culture changes.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using ALVATRO.Framework.Localization;
using ALVATRO.Framework.Localization.Configuration;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Resources;
using Xunit;

namespace ALVATRO.Framework.Services.Tests
{
    public class LocalizationTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");

        /// <summary>
        /// Resources that answer with the culture and name asked for.
        /// </summary>
        private class Resources : IResourceService, IResourceManager
        {
            /// <summary>
            /// Returns itself for every key, so all lookups end in GetString below.
            /// </summary>
            public IResourceManager GetResourceManager(string resourceKey)
            {
                return this;
            }

            public object GetObject(string name, CultureInfo culture)
            {
                return this.GetString(name, culture);
            }

            public string GetString(string name, CultureInfo culture)
            {
                // For culture "fr" and name "Title" this gives "fr:Title".
                return culture.Name + ":" + name;
            }

            public void Dispose()
            {
            }
        }

        public void Dispose()
        {
            File.Delete(this.path);
        }

        /// <summary>
        /// Writes the given fragment into the supportedCultures element and builds a provider over
        /// that file; every call rewrites the same path.
        /// </summary>
        private ILocalizationProvider Provider(string cultures)
        {
            File.WriteAllText(this.path,
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"localization\" type=\"ALVATRO.Framework.Localization.Configuration.LocalizationConfigurationSection, ALVATRO.Framework.Localization\" />" +
                "</configSections><localization><supportedCultures>" + cultures + "</supportedCultures></localization></configuration>");
            return new LocalizationProvider(new LocalizationConfiguration(new FileConfigurationAccessor(this.path)), new Resources());
        }

        [Fact]
        public void SupportedCulturesAreThoseOfTheLocalizationSection()
        {
            // The first name carries surrounding spaces, which the fact expects to be trimmed to
            // "fr".
            ILocalizationProvider provider = this.Provider("<add name=\" fr \" /><add name=\"de-DE\" />");

            Assert.Equal(new[] { "fr", "de-DE" }, provider.SupportedCultures.Select(c => c.Name).ToArray());
        }

        [Fact]
        public void LocalizedDataFollowsTheCulture()
        {
            ILocalizationProvider provider = this.Provider("<add name=\"fr\" />");
            // Set before the data is obtained, so only the later culture change can raise the
            // event.
            provider.Culture = CultureInfo.GetCultureInfo("en");
            ILocalizedData data = provider.GetLocalizedData("http://vendor.example/test", "Title");
            string changed = null;
            // Keeps the name of the last property reported as changed.
            data.PropertyChanged += (s, e) => changed = e.PropertyName;

            provider.Culture = CultureInfo.GetCultureInfo("fr");

            // Changing the culture raises a change for "Data", and reading Data then yields the
            // new culture's string.
            Assert.Equal("Data", changed);
            Assert.Equal("fr:Title", data.Data);
        }
    }
}
