using System;
using System.Collections.Generic;
using System.Globalization;
using ALVATRO.ToolPattern.Localization;

namespace JaldaVex.Tests
{
    /// <summary>
    /// The localization service the edit context listens to (for culture changes only); no text is read in
    /// these tests.
    /// </summary>
    internal class NoLocalization : ILocalizationProvider
    {
        /// <summary>
        /// The edit context only subscribes to this event; nothing here ever raises it.
        /// </summary>
        public event EventHandler CultureChanged;

        public CultureInfo Culture { get; set; }

        public IEnumerable<CultureInfo> SupportedCultures
        {
            // Every text member throws, so a test that reads localized text fails at once instead
            // of getting an empty value.
            get { throw new NotSupportedException(); }
        }

        public object GetObject(string resourceKey, string name) { throw new NotSupportedException(); }

        public object GetObject(string resourceKey, string name, CultureInfo culture) { throw new NotSupportedException(); }

        public string GetString(string resourceKey, string name) { throw new NotSupportedException(); }

        public string GetString(string resourceKey, string name, CultureInfo culture) { throw new NotSupportedException(); }

        public ILocalizedData GetLocalizedData(string resourceKey, string name) { throw new NotSupportedException(); }

        public ILocalizedData GetLocalizedData(string resourceKey, Func<string> nameSelector) { throw new NotSupportedException(); }

        public ILocalizedData GetLocalizedData(Func<string> resourceKeySelector, Func<string> nameSelector) { throw new NotSupportedException(); }
    }
}
