/*
 * Declares the contract for finding, loading, saving, renaming, deleting and building profiles,
 * each looked up by a name and a family string. Queries take an optional ProfileLocationEnum that
 * defaults to ALL_WRITABLE_LOCATIONS, and the list and get calls take a flag, false by default,
 * that asks for a fresh load. Create, CreateFrom and Edit each accept optional ISelectorSettings.
 * SetProductSelectorManager hands the manager an IProductSelectorManager.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager
{
    public interface IProfileManager
    {
        List<IProfile> GetProfileList(String family, Boolean forceReload = false, ProfileLocationEnum profileLocation = ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);
        List<String> GetProfileNameListFromCatalogType(String family, ProfileLocationEnum profileLocation = ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);
        IProfile GetProfile(String name, String family, Boolean forceLoad = false, ProfileLocationEnum profileLocation = ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);
        IProfile MergeProfiles(IProfile NewProfile, IProfile OldProfile);
        bool ProfileExists(String name, String family, ProfileLocationEnum profileLocation = ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);
        IProfile Load(String filePath);
        /// <summary>
        /// filePath defaults to null, so a caller may save without naming a file.
        /// </summary>
        bool Save(IProfile profile, String filePath = null);
        bool Rename(String oldName, IProfile profile);
        /// <summary>
        /// oldName is optional and passed apart from the profile, as Rename also does.
        /// </summary>
        bool Delete(IProfile profile, String oldName = null);
        IProfile Create(String catalogName, String catalogFamily = null, String profileName = null, ISelectorSettings settings = null, Boolean createNewProfile = true);
        IProfile CreateFrom(IProfile templateProfile, ISelectorSettings settings = null);
        IProfile Edit(IProfile profile, ISelectorSettings settings = null);
        void SetProductSelectorManager(IProductSelectorManager productSelectorManager);
    }
}
