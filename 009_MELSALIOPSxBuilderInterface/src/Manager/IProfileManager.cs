using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;

namespace MELSALIO.PSxBuilder.Interface.Manager
{
    /// <summary>
    /// This is the interface of the profile manager.
    /// It is used to manage all the profile of a specified catalog.
    /// </summary>
    public interface IProfileManager
    {
        /// <summary>
        /// This method gets all the profiles of a specific family and put them in a list and returns it..
        /// </summary>
        /// <param name="family">The catalog family for which we want to retrieve the list of profiles.</param>
        /// <param name="forceReload">If set to true, list is recreated. Else we use the existing list.</param>
        /// <param name="profileLocation">The location to get profile from.</param>
        List<IProfile> GetProfileList(string family, bool forceReload = false, ProfileLocationEnum profileLocation = ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);

        /// <summary>
        /// This method returns the name of the profiles of this catalog family.
        /// It can be used for the 'List Command' function of the module on IPSxBuilder shell.
        /// </summary>
        /// <param name="family">The catalog family for which we want to retrieve the list of profiles.</param>
        /// <param name="profileLocation">The location to get profile from.</param>
        /// <returns></returns>
        List<string> GetProfileNameListFromCatalogType(string family, ProfileLocationEnum profileLocation = ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);

        /// <summary>
        /// This method gets a profile of a specified catalog family from its name.
        /// </summary>
        /// <param name="name">The name of the profile.</param>
        /// <param name="family">The family of the profile.</param>
        /// <param name="forceLoad">Force the load of the profile</param>
        /// <param name="profileLocation">The location to get profile from.</param>
        IProfile GetProfile(string name, string family, bool forceLoad = false, ProfileLocationEnum profileLocation = ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);

        /// <summary>
        /// Merge the two catalog profile.
        /// </summary>
        IProfile MergeProfiles(IProfile NewProfile, IProfile OldProfile);

        /// <summary>
        /// Check if a profile exists for the specified catalog family.
        /// </summary>
        /// <param name="name">The name of the profile.</param>
        /// <param name="family">The family of the profile.</param>
        /// <param name="profileLocation">The location to get profile from.</param>
        bool ProfileExists(string name, string family, ProfileLocationEnum profileLocation = ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);

        /// <summary>
        /// Load a profile from the specified file
        /// </summary>
        /// <param name="filePath">The path of the file to load</param>
        /// <returns>The loaded profile</returns>
        IProfile Load(string filePath);

        /// <summary>
        /// Save a profile.
        /// </summary>
        /// <param name="profile">The profile to save.</param>
        /// <param name="filePath">The path to save it to. Null to use the default one.</param>
        bool Save(IProfile profile, string filePath = null);

        /// <summary>
        /// Rename a profile.
        /// </summary>
        /// <param name="profile">The profile to rename.</param>
        /// <param name="oldName">The old name of the profile</param>
        bool Rename(string oldName, IProfile profile);

        /// <summary>
        /// Delete the profile.
        /// </summary>
        /// <param name="profile">The profile to delete</param>
        /// <param name="oldName">The old name of the profile</param>
        bool Delete(IProfile profile, string oldName = null);

        /// <summary>
        /// Create a new profile and order it to create new module into selector module.
        /// Modules are updated and selector is opened.
        /// </summary>
        /// <param name="catalogName">The name of the catalog to take module from.</param>
        /// <param name="catalogFamily">The family of the catalog to take module from.</param>
        /// <param name="profileName">The name of the new profile</param>
        /// <param name="settings">The product selector settings</param>
        /// <param name="createNewProfile">If true, create a new blank profile. Create a CatalogProfile with only the Catalog, if false.</param>
        IProfile Create(string catalogName, string catalogFamily = null, string profileName = null, ISelectorSettings settings = null, bool createNewProfile = true);

        /// <summary>
        /// Create a new profile from a template profile.
        /// </summary>
        /// <param name="templateProfile">The profile to fill the profile to create with.</param>
        /// <param name="settings">The product selector settings</param>
        IProfile CreateFrom(IProfile templateProfile, ISelectorSettings settings = null);

        /// <summary>
        /// Modify modules and open the selector for specific profile.
        /// </summary>
        /// <param name="profile">The profile that contains the module</param>
        /// <param name="settings">The product selector settings</param>
        IProfile Edit(IProfile profile, ISelectorSettings settings = null);

        /// <summary>
        /// Set the product selector manager.
        /// </summary>
        /// <param name="productSelectorManager">The product selector manager.</param>
        void SetProductSelectorManager(IProductSelectorManager productSelectorManager);
    }
}
