/*
 * Root resource dictionary of the default theme, which also follows the application's language. On
 * construction it registers a wait cursor loaded from an embedded animated-cursor resource. If the
 * application exposes an ILocalizationProvider through IServiceProvider, it merges the dictionary
 * for the current culture. It then listens weakly for culture changes, so each later switch runs
 * the same merge again.
 */
namespace ALVATRO.Workbench.Themes.Default
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Markup;

    using JaldaVex.Utils;

    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Localization;

    public partial class Resources : ResourceDictionary, IWeakEventListener
    {
        #region Variables

        /// <summary>
        /// The culture-specific dictionary that is currently merged, or null when the current
        /// language has none; it is kept so it can be removed before another is merged.
        /// </summary>
        private ResourceDictionary dictionary;

        #endregion

        #region Construction

        public Resources()
        {
            TimeLogger.AddMeasure("Initialize Resources start");

            this.InitializeComponent();

            this.Add("http://zallanex-electric.com/2011/skins/Cursor/Wait", new Cursor(Application.GetResourceStream(new Uri("/ALVATRO.Workbench.Themes.Zallanex;component/cursors/wait.ani", UriKind.Relative)).Stream));

            var serviceProvider = Application.Current as IServiceProvider;
            if (serviceProvider != null)
            {
                var provider = ServiceProvider.GetService<ILocalizationProvider>(serviceProvider);

                // connect language into the resource
                if (provider != null)
                {
                    this.UpdateResource(provider.Culture);
                    // The weak event subscription keeps the provider from holding this dictionary
                    // alive.
                    CultureChangedEventManager.AddListener(provider, this);
                }
            }

            TimeLogger.AddMeasure("Initialize Resources end");
        }

        #endregion

        #region IWeakEventListener

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CultureChangedEventManager))
            {
                var provider = sender as ILocalizationProvider;
                if (provider != null)
                {
                    this.UpdateResource(provider.Culture);
                }

                // Returning true tells the manager the event was handled; events from any other
                // manager type get false.
                return true;
            }

            return false;
        }

        #endregion

        #region Implementations

        private void UpdateResource(CultureInfo culture)
        {
            if (this.dictionary != null)
            {
                this.MergedDictionaries.Remove(this.dictionary);
                this.dictionary = null;
            }

            // Only Chinese ("zh", any region) has its own dictionary. Switching from zh to another
            // language removes Culture_ZH and merges nothing, which leaves the base resources in
            // effect.
            switch (culture.TwoLetterISOLanguageName)
            {
                case "zh":
                    this.dictionary = new Culture_ZH();
                    break;
            }

            if (this.dictionary != null)
            {
                this.MergedDictionaries.Add(this.dictionary);
            }
        }

        #endregion
    }
}
