namespace ALVATRO.Framework.Localization
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Resources;

    /// <summary>
    /// The localization provider: the supported cultures come from the "localization" section, the
    /// resources from the resource service by resource key, looked up in the current culture.
    /// </summary>
    /// <remarks>
    /// The localized data handed out read their value on each access of <see cref="ILocalizedData.Data"/>
    /// and notify a change of it when the culture changes; the provider holds them weakly.
    /// </remarks>
    public class LocalizationProvider : ILocalizationProvider
    {
        private readonly ILocalizationConfiguration configuration;
        private readonly IResourceService resourceService;
        private readonly List<WeakReference<LocalizedItem>> items = new List<WeakReference<LocalizedItem>>();
        private CultureInfo culture = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizationProvider"/> class.
        /// </summary>
        /// <param name="configuration">The localization configuration.</param>
        /// <param name="resourceService">The resource service.</param>
        public LocalizationProvider(ILocalizationConfiguration configuration, IResourceService resourceService)
        {
            Requires.NotNull(configuration, "configuration");
            Requires.NotNull(resourceService, "resourceService");

            this.configuration = configuration;
            this.resourceService = resourceService;
        }

        /// <summary>
        /// Occurs when <see cref="Culture"/> changed.
        /// </summary>
        public event EventHandler CultureChanged;

        /// <summary>
        /// Gets or sets the culture the resources are looked up in.
        /// </summary>
        public CultureInfo Culture
        {
            get { return this.culture; }

            set
            {
                Requires.NotNull(value, "value");

                if (value.Equals(this.culture))
                {
                    return;
                }

                this.culture = value;

                foreach (LocalizedItem item in this.AliveItems())
                {
                    item.Refresh();
                }

                this.CultureChanged.Raise(this);
            }
        }

        /// <summary>
        /// Gets the supported cultures of the "localization" section.
        /// </summary>
        public IEnumerable<CultureInfo> SupportedCultures
        {
            get { return this.configuration.SupportedCultures; }
        }

        public object GetObject(string resourceKey, string name)
        {
            return this.GetObject(resourceKey, name, this.culture) ?? KeyName(resourceKey, name);
        }

        public object GetObject(string resourceKey, string name, CultureInfo culture)
        {
            Requires.NotNullOrEmpty(resourceKey, "resourceKey");
            Requires.NotNullOrEmpty(name, "name");

            return this.resourceService.GetResourceManager(resourceKey).GetObject(name, culture);
        }

        public string GetString(string resourceKey, string name)
        {
            return this.GetString(resourceKey, name, this.culture) ?? KeyName(resourceKey, name);
        }

        public string GetString(string resourceKey, string name, CultureInfo culture)
        {
            Requires.NotNullOrEmpty(resourceKey, "resourceKey");
            Requires.NotNullOrEmpty(name, "name");

            return this.resourceService.GetResourceManager(resourceKey).GetString(name, culture);
        }

        public ILocalizedData GetLocalizedData(string resourceKey, string name)
        {
            Requires.NotNullOrEmpty(resourceKey, "resourceKey");
            Requires.NotNullOrEmpty(name, "name");

            return this.GetLocalizedData(() => resourceKey, () => name);
        }

        public ILocalizedData GetLocalizedData(string resourceKey, Func<string> nameSelector)
        {
            Requires.NotNullOrEmpty(resourceKey, "resourceKey");

            return this.GetLocalizedData(() => resourceKey, nameSelector);
        }

        public ILocalizedData GetLocalizedData(Func<string> resourceKeySelector, Func<string> nameSelector)
        {
            Requires.NotNull(resourceKeySelector, "resourceKeySelector");
            Requires.NotNull(nameSelector, "nameSelector");

            var item = new LocalizedItem(this, resourceKeySelector, nameSelector);
            lock (this.items)
            {
                this.items.Add(new WeakReference<LocalizedItem>(item));
            }

            return item;
        }

        private static string KeyName(string resourceKey, string name)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", resourceKey, name);
        }

        /// <summary>
        /// The localized data still in use; the collected ones are dropped.
        /// </summary>
        private IList<LocalizedItem> AliveItems()
        {
            var alive = new List<LocalizedItem>();
            lock (this.items)
            {
                this.items.RemoveAll(reference =>
                {
                    LocalizedItem item;
                    if (reference.TryGetTarget(out item))
                    {
                        alive.Add(item);
                        return false;
                    }

                    return true;
                });
            }

            return alive;
        }

        /// <summary>
        /// Localized data read through the provider in its current culture.
        /// </summary>
        private class LocalizedItem : PropertyChangedBase, ILocalizedData
        {
            private readonly LocalizationProvider provider;
            private readonly Func<string> resourceKeySelector;
            private readonly Func<string> nameSelector;

            internal LocalizedItem(LocalizationProvider provider, Func<string> resourceKeySelector, Func<string> nameSelector)
            {
                this.provider = provider;
                this.resourceKeySelector = resourceKeySelector;
                this.nameSelector = nameSelector;
            }

            public object Data
            {
                get { return this.provider.GetObject(this.resourceKeySelector(), this.nameSelector()); }
            }

            internal void Refresh()
            {
                this.OnPropertyChanged("Data");
            }
        }
    }
}
