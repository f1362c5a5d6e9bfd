/*
 * Holds the product selector's switches and texts as plain settable properties, so an XML
 * serializer can write and read them. The master filter list starts empty and is left out of
 * serialization.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// The product selector's settings, saved with SerializeHelper in ProductSelectorManager.SettingsFile.
    /// </summary>
    public class SelectorSettings : ISelectorSettings
    {
        public SelectorSettings()
        {
            // Starting with an empty list keeps MasterFilters from being null on a new instance,
            // because only the private setter can replace it.
            MasterFilters = new List<IUserFilter>();
        }

        public string FileHash { get; set; }
        public string Version { get; set; }
        public bool IsStandAlone { get; set; }
        public bool ShowPrice { get; set; }
        public string Language { get; set; }
        public string MasterRequest { get; set; }
        /// <summary>
        /// XmlIgnore keeps the filters out of the saved file. After loading, the list is whatever
        /// the parameterless constructor set, which is an empty list.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IEnumerable<IUserFilter> MasterFilters { get; private set; }
        public bool CanDeletePackage { get; set; }
        public bool CanDeleteSubPackage { get; set; }
        public bool ShowUpdateProfileButton { get; set; }
        public bool SilentOverwrite { get; set; }
        public bool DoNotSaveProfile { get; set; }
        public bool AllowRenameEvent { get; set; }
        public bool ShowInPopupWindow { get; set; }
        public string DefaultTitle { get; set; }
        public bool CanEditPackageQuantity { get; set; }
        public bool CanEditSubPackageQuantity { get; set; }
        public bool CanEditProfileName { get; set; }
        public bool ShowProfileName { get; set; }
    }
}
