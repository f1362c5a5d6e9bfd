using System.Collections.Generic;
using MELSALIO.Common.Interface.Model;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Manager
{
    /// <summary>
    /// Settings that configure one product selector session. Most flags only switch a UI ability on
    /// or off.
    /// </summary>
    public interface ISelectorSettings : IDataModel
    {
        /// <summary>
        /// Indicates if the Selector should be in standalone mode
        /// </summary>
        bool IsStandAlone { get; set; }

        /// <summary>
        /// Indicates if the Selector should show the price of the products and the total in the details page
        /// </summary>
        bool ShowPrice { get; set; }

        /// <summary>
        /// Set the language used by the Selector to show the products details
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Request added to all the SQL request on the database used to filter the catalog.
        /// If Filter is ( LABEL_VERSION = 'NSC' ) the sql will finish with : Select * from PRODUCT Where ( LABEL_VERSION = 'NSC' )
        /// </summary>
        string MasterRequest { get; set; }

        /// <summary>
        /// Master filters given by the application backend to restrict the content of the catalog.
        /// Example: Only have R33 modules for maintenance application -> filter on the Field "NAME" with the value "R33*".
        /// </summary>
        IEnumerable<IUserFilter> MasterFilters { get; }

        /// <summary>
        /// Indicates if we can delete package from the selector view
        /// </summary>
        bool CanDeletePackage { get; set; }

        /// <summary>
        /// Indicates if we can delete subpackage from the selector view
        /// </summary>
        bool CanDeleteSubPackage { get; set; }

        /// <summary>
        /// Indicates if we show the save button or update profile button only in selector window
        /// </summary>
        bool ShowUpdateProfileButton { get; set; }

        /// <summary>
        /// Indicates if we need to silently overwrite existing profile (without prompting Yes/No question)
        /// </summary>
        bool SilentOverwrite { get; set; }

        /// <summary>
        /// Indicates if we need to block saving profile when clicking on 'OK' or hitting Escape key
        /// </summary>
        bool DoNotSaveProfile { get; set; }

        /// <summary>
        /// Indicates if we allow renaming profile
        /// </summary>
        bool AllowRenameEvent { get; set; }

        /// <summary>
        /// Indicates if selector should be opened in a PopupWindow or in Modal Window.
        /// </summary>
        bool ShowInPopupWindow { get; set; }

        /// <summary>
        /// Specify a default title for the Product Selector.
        /// </summary>
        string DefaultTitle { get; set; }

        /// <summary>
        /// Indicates if the quantity of a package can be edited.
        /// </summary>
        bool CanEditPackageQuantity { get; set; }

        /// <summary>
        /// Indicates if the quantity of a sub-package can be edited.
        /// </summary>
        bool CanEditSubPackageQuantity { get; set; }

        /// <summary>
        /// Indicates if the profile name can be edited.
        /// </summary>
        bool CanEditProfileName { get; set; }

        /// <summary>
        /// Indicates if we can edit and rename profile name from selector window.
        /// </summary>
        bool ShowProfileName { get; set; }
    }
}
