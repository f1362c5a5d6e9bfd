using System;
using System.IO;
using System.Linq;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.Utilities;
using Constants = MELSALIO.PSxBuilder.Resources.Constants;
using Event = MELSALIO.Common.Utilities.Event;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// The product selector as the other modules see it: the catalog and profile it works on, its settings, and the
    /// requests that show it (on the catalog selection when no catalog is named, else on the profile edition) and
    /// close it. The requests are the selector's own navigation events (ProductSelectorViewModel).
    /// </summary>
    public sealed class ProductSelectorManager : IProductSelectorManager
    {
        private static readonly ProductSelectorManager _instance = new ProductSelectorManager();

        private ProductSelectorManager()
        {
        }

        public static ProductSelectorManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The user's selector settings, in the saved applications folder.
        /// </summary>
        public static string SettingsFile
        {
            get
            {
                return Path.Combine(ApplicationContext.Environment.SavedApplicationsDirectoryPath ?? string.Empty,
                                    Constants.ProductSelector_SETTINGS_FILE);
            }
        }

        public event EventHandler<IProfile> Closed;

        public string CurrentCatalogName { get; set; }

        public string CurrentCatalogFamily { get; set; }

        public IProfile Profile { get; set; }

        public ISelectorSettings Settings { get; set; }

        /// <summary>
        /// The configuration the current catalog carries (navigation, several profiles, quantities), or the
        /// defaults of a catalog configuration when the catalog holds none.
        /// </summary>
        public ICatalogSettings CatalogSettings
        {
            get
            {
                var catalog = CurrentCatalogName == null
                    ? null
                    : CatalogManager.Instance.GetCatalog(CurrentCatalogName) as GenericCatalog;
                System.Collections.Generic.IEnumerable<MELSALIO.Common.Interface.Product.IDynamicPropertyList> list;
                if (catalog != null && catalog.TryGetObjectList(typeof(CatalogConfiguration), out list))
                {
                    var settings = list.OfType<ICatalogSettings>().FirstOrDefault();
                    if (settings != null)
                    {
                        return settings;
                    }
                }
                return new CatalogConfiguration();
            }
        }

        /// <summary>
        /// The shipped selector settings (resources folder), or new settings when they can't be read.
        /// </summary>
        public ISelectorSettings GetDefaultSettings()
        {
            var file = Path.Combine(ApplicationContext.Environment.ResourcesPath ?? string.Empty,
                                    Constants.ProductSelector_DEFAULT_SETTINGS_FILE);
            return (File.Exists(file) ? SerializeHelper<SelectorSettings>.Load(file) : null) ?? new SelectorSettings();
        }

        public void ShowSelector()
        {
            var screenName = CurrentCatalogName == null
                ? ProductSelectorViewModel.CATALOG_SELECTION_SCREEN
                : ProductSelectorViewModel.PROFILE_EDITION_SCREEN;
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "GoTo",
                new ScreenChangedEventArgs { ScreenName = screenName }, Constants.ProductSelector_MODULE_NAME));
        }

        public void CloseSelector()
        {
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Exit", null,
                Constants.ProductSelector_MODULE_NAME));
            var closed = Closed;
            if (closed != null)
            {
                closed(this, Profile);
            }
        }
    }
}
