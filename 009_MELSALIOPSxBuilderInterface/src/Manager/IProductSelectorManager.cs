using System;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.Manager
{
    /// <summary>
    /// Drives the product selector window for one profile at a time. Closed hands the edited
    /// profile back to subscribers.
    /// </summary>
    public interface IProductSelectorManager
    {
        /// <summary>
        /// Raised when the product selector window is closed
        /// </summary>
        event EventHandler<IProfile> Closed;

        /// <summary>
        /// The name of the catalog from which we opened the selector
        /// </summary>
        string CurrentCatalogName
        {
            // Set together with CurrentCatalogFamily before ShowSelector, so the selector knows
            // which catalog it was opened from.
            get; set;
        }

        /// <summary>
        /// The family of the catalog from which we opened the selector
        /// </summary>
        string CurrentCatalogFamily
        {
            get; set;
        }

        /// <summary>
        /// The profile we modify, create or save
        /// </summary>
        IProfile Profile
        {
            get; set;
        }

        /// <summary>
        /// Settings to configure product selector
        /// </summary>
        ISelectorSettings Settings
        {
            get; set;
        }

        /// <summary>
        /// Accessor for the Catalog Settings
        /// </summary>
        ICatalogSettings CatalogSettings
        {
            get;
        }

        /// <summary>
        /// Get default settings depending on the application
        /// </summary>
        /// <returns></returns>
        ISelectorSettings GetDefaultSettings();

        /// <summary>
        /// Open the Selector
        /// </summary>
        void ShowSelector();

        /// <summary>
        /// Close the Selector
        /// </summary>
        void CloseSelector();
    }
}
