/*
 * Declares the options that the profile manager's Create, CreateFrom and Edit calls accept. Most
 * members are settable flags and strings for display and editing rights, while FileHash and
 * Version come from IDataModel.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager
{
    public interface ISelectorSettings : IDataModel
    {
        bool IsStandAlone { get; set; }
        bool ShowPrice { get; set; }
        string Language { get; set; }
        string MasterRequest { get; set; }
        /// <summary>
        /// Only a getter is declared, so the filter sequence can't be replaced through this
        /// interface.
        /// </summary>
        IEnumerable<IUserFilter> MasterFilters { get; }
        bool CanDeletePackage { get; set; }
        bool CanDeleteSubPackage { get; set; }
        bool ShowUpdateProfileButton { get; set; }
        bool SilentOverwrite { get; set; }
        bool DoNotSaveProfile { get; set; }
        bool AllowRenameEvent { get; set; }
        bool ShowInPopupWindow { get; set; }
        string DefaultTitle { get; set; }
        bool CanEditPackageQuantity { get; set; }
        bool CanEditSubPackageQuantity { get; set; }
        bool CanEditProfileName { get; set; }
    }
}
