using System;
using System.Collections.Generic;
using System.Linq;

using CatalogEnum = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog.Enum;
using ManagerEnum = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager.Enum;
using ProductModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager
{
    /// <summary>
    /// Finds, loads, saves, renames, deletes, creates and merges product profiles across the
    /// profile locations.
    /// </summary>
    public interface IProfileManager
    {
        #region Method

        /// <summary>
        /// Retrieves the list of profile names currently scanned.
        /// The scan process is looking into the catalog specified by type and into the default folder dedicated to profiles.
        /// </summary>
        List<ProductModel.IProfile> GetProfileList(
              CatalogEnum.CatalogTypeEnum type = CatalogEnum.CatalogTypeEnum.All
            , bool forceReload = false
            , ManagerEnum.ProfileLocationEnum profileLocation = ManagerEnum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS
        );

        /// <summary>
        /// Retrieve the list of profile names associated to a specific catalog type.
        /// </summary>
        List<string> GetProfileNameListFromCatalogType(
              CatalogEnum.CatalogTypeEnum type = CatalogEnum.CatalogTypeEnum.All
            , ManagerEnum.ProfileLocationEnum profileLocation = ManagerEnum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS
        );

        /// <summary>
        /// Retrieves the profile from its name.
        /// </summary>
        /// <param name="name">the name of the profile</param>
        /// <param name="type">the serialization format of the profile (or the catalog bloc used to start transaction)</param>
        ProductModel.IProfile GetProfile(
              string name
            , CatalogEnum.CatalogTypeEnum type = CatalogEnum.CatalogTypeEnum.All
            , bool forceLoad = false
            , ManagerEnum.ProfileLocationEnum profileLocation = ManagerEnum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS
        );

        /// <summary>
        /// Merge two profiles
        /// Keep the base settings of old profile
        /// Override NewProfile by the oldProfile properties
        /// </summary>
        ProductModel.IProfile MergeProfiles(
              ProductModel.IProfile NewProfile
            , ProductModel.IProfile OldProfile
        );

        /// <summary>
        /// Retrieves a flag indicating wether a selected profile exists or not.
        /// </summary>
        /// <param name="name">name of the profile.</param>
        /// <param name="type">type of the profile.</param>
        bool CheckIfProfileExists(
              string name
            , CatalogEnum.CatalogTypeEnum type = CatalogEnum.CatalogTypeEnum.All
            , ManagerEnum.ProfileLocationEnum profileLocation = ManagerEnum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS
        );

        /// <summary>
        /// Loads a profile from disk.
        /// </summary>
        /// <param name="filePath">the absolute path of the profile</param>
        ProductModel.IProfile Load(
              string filePath
        );

        /// <summary>
        /// Save the profile.
        /// </summary>
        /// <param name="filePath">if null or if empty, the profile is saved on the specified location.</param>
        bool Save(
              ProductModel.IProfile profile
            , string filePath = null
        );

        /// <summary>
        /// Renames a profile saved under the old name; returns whether this worked.
        /// </summary>
        bool Rename(
            string oldName
          , ProductModel.IProfile profile
        );

        /// <summary>
        /// Removes a selected profile.
        /// </summary>
        bool Delete(
              ProductModel.IProfile profile
            , string oldName = null
        );

        /// <summary>
        /// Creates a profile from its catalog type (or serialization format).
        /// </summary>
        /// <param name="profileName">Default name of the profile (ref)</param>
        ProductModel.IProfile Create(
              Manager.IProductSelectorSettings settings = null
            , string profileName = null
        );

        /// <summary>
        /// Edit the settings for the specified profile
        /// </summary>
        ProductModel.IProfile Edit(
              ProductModel.IProfile profile
            , Manager.IProductSelectorSettings settings = null
        );

        /// <summary>
        /// Links this manager to the selector manager, which is needed before it can be used with
        /// it.
        /// </summary>
        void SetProductSelectorManager(
              Manager.IProductSelectorManager productSelectorManager
        );

        #endregion
    }
}
