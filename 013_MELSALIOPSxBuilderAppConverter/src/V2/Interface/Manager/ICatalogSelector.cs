using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager
{
    /*************************************************/
    public interface ICatalogSelectorSettings 
    {
        /// <summary>
        /// Name of the catalog to open
        /// </summary>
        string CatalogName { get; set; }

        /// <summary>
        /// Family of the catalog to open
        /// </summary>
        string CatalogFamily { get; set; }

        /// <summary>
        /// Show or hide the navigation bar of the selector
        /// </summary>
        bool DisplayNavigationBar { get; set; }


        /// <summary>
        /// Show or hide the profile name in the selector
        /// </summary>
        bool DisplayProfileName { get; set; }

        /// <summary>
        /// Allow the user to use the navigation bar
        /// </summary>
        bool AllowNavigation { get; set; }

        /// <summary>
        /// Allow the user the ability to choose multiple profiles
        /// </summary>
        bool AllowMultipleProfile { get; set; }

        /// <summary>
        /// Title of the selector (usually should be the title of the catalog)
        /// </summary>
        string SelectorTitle { get; set; }

        /// <summary>
        /// Display or not the profile quantity of engraving
        /// </summary>
        bool DisplayProfileQuantity { get; set; }
    }


    /*************************************************/

    public interface IProductSelectorSettings : IDataModel, ICatalogSelectorSettings
    {
        /// <summary>
        /// The selector is used in standalone or is used in another program ?
        /// </summary>
        bool IsStandAlone { get; set; }

        /// <summary>
        /// Display or not the price on the UI
        /// </summary>
        bool ShowPrice { get; set; }

        /// <summary>
        /// Define the requested language by the user
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Define the master query (based on the product properties) which must be applied to all available products
        /// </summary>
        string MasterRequest { get; set; }

        /// <summary>
        /// Define the user filter added to existing filters
        /// </summary>
        IEnumerable<IUserFilter> MasterFilters { get; }

        /// <summary>
        /// Define if the user is able or not to delete the subprofile in a multiprofile, excluding engraving
        /// </summary>
        bool CanDeleteSubProfiles { get; set; }

        /// <summary>
        /// Show or hide the update profile button, even if the selector is not in standalone
        /// </summary>
        bool ShowUpdateProfileButton { get; set; }

        /// <summary>
        /// Show or silently overwrite the profile
        /// </summary>
        bool SilentOverwrite { get; set; }

        /// <summary>
        /// Don't show the dialog to warn the user that the profile didn't saved
        /// </summary>
        bool DoNotSaveProfile { get; set; }

        /// <summary>
        /// don't display the save as window when activate the rename button
        /// </summary>
        bool AllowRenameEvent { get; set; }

        /// <summary>
        /// display the selector in normal window if true or dialog window if false
        /// </summary>
        bool ShowInPopupWindow { get; set; }
    }
    /*************************************************/
}
