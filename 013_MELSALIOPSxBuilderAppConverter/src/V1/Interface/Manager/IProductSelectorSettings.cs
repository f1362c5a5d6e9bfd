using System;

using CatalogEnum = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog.Enum;
using ManagerEnum = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager.Enum;
using ProductModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager
{
    public interface IProductSelectorSettings
    {
        #region Properties

        /// <summary>
        /// retrieves the name of the current catalog bloc used
        /// </summary>
        string Catalog { get; set; }

        /// <summary>
        /// Indicates whether the ProductSelector should be used in standAlone or not
        /// </summary>
        bool IsStandAlone { get; set; }

        /// <summary>
        /// Indicates whether the prices sould be computed and displayed
        /// </summary>
        bool ShowPrice { get; set; }

        /// <summary>
        /// Retrieves the current discount applied to the configuration.
        /// </summary>
        double Discount { get; set; }

        /// <summary>
        /// Retrieves the limitation status.
        /// If the value is false, then the export button is disabled.
        /// </summary>
        bool AllowExport { get; set; }

        /// <summary>
        /// Retrieves/Defines the language with which the ProductSelector is to run.
        /// Format: "fr-fr", "en-us", etc.
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Contains the request provided to start Product Selector.
        /// The request is tosedcribe a Profile to be launched.
        /// </summary>
        string MasterRequest { get; set; }

        /// <summary>
        /// Retrieves the type of catalog that needs to be loaded to operate the Configuration change.
        /// </summary>
        CatalogEnum.CatalogTypeEnum CatalogType { get; set; }

        /// <summary>
        /// Whether the user may delete a device in the selector.
        /// </summary>
        bool CanDeleteDevice { get; set; }

        /// <summary>
        /// Retrieves/Defines if the navigation buttons should be allowed
        /// </summary>

        bool AllowNavigation { get; set; }

        /// <summary>
        /// Whether existing files are overwritten without asking.
        /// </summary>
        bool SilentOverwrite { get; set; }

        /// <summary>
        /// Whether the profile is kept unsaved after editing.
        /// </summary>
        bool DoNotSaveProfile { get; set; }

        bool DisplayNavBar { get; set; }

        bool DisplayProfileName { get; set; }

        bool ShowUpdateProfileButton { get; set; }

        bool DisplaySubProfileQuantity { get; set; }

        /// <summary>
        /// The screen shown first; FirstViewModel gives it by name.
        /// </summary>
        ManagerEnum.ProductSelectorScreensEnum FirstViewModelEnum { get; set; }

        string FirstViewModel { get; set; }

        /// <summary>
        /// Whether more than one profile can be handled in one session.
        /// </summary>
        bool IsMultiMode { get; set; }

        string Title { get; set; }

        /// <summary>
        /// Retrieves/Defines if the user can rename the profile that has been edited in the PSx configuration process
        /// </summary>
        bool AllowRenameEvent { get; set; }
        #endregion
    }
}
