using System.Collections.Generic;
using System.Linq;

using MELSALIO.Common.Interface.Product;

using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Validation;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductCatalog.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Product;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model
{
    /// <summary>
    /// Model class for bus management.
    /// </summary>
    public class BusModel
    {
        #region Public methods

        /// <summary>
        /// Updates the associated bus master to gateway.
        /// </summary>
        /// <param name="bus">The first bus.</param>
        /// <param name="newBusMasterName">The network name.</param>
        /// <returns></returns>
        public static bool UpdateAssociatedBusMasterToGateway(IConfNetworkBus bus, string newBusMasterName)
        {
            if (bus == null)
            {
                return false;
            }
            (bus.BusMaster as IConfNetworkGatewayBusMaster).BusName = newBusMasterName;
            return true;
        }

        /// <summary>
        /// Updates the bus master.
        /// </summary>
        /// <param name="bus">The target bus.</param>
        /// <param name="busMaster">The new bus master to set.</param>
        /// <returns></returns>
        public static bool UpdateBusMaster(IConfNetworkBus bus, IConfNetworkBusMaster busMaster)
        {
            if (bus == null)
            {
                return false;
            }
            bus.BusMaster = busMaster;
            // A device list is created only when missing and only for non-Safety buses, so an
            // existing list is kept when the master changes.
            if (bus.DeviceList == null && bus.EnumType != BusTypeEnum.Safety)
            {
                bus.DeviceList = new Conf_PackageList();
            }
            return true;
        }

        /// <summary>
        /// Updates the bus device list.
        /// </summary>
        /// <param name="bus">The target bus.</param>
        /// <param name="deviceList">The new device list.</param>
        /// <returns></returns>
        public static bool UpdateDeviceList(IConfNetworkBus bus, IConfPackageList deviceList)
        {
            if (bus == null)
            {
                return false;
            }
            // Replaces the list reference itself, so the bus shares the caller's object; null is
            // accepted.
            bus.DeviceList = deviceList;
            return true;
        }

        /// <summary>
        /// Updates the infra profile.
        /// </summary>
        /// <param name="bus">The bus to update.</param>
        /// <param name="infra">The new infra profile.</param>
        /// <returns></returns>
        public static bool UpdateInfraProfile(IConfNetworkBus bus, IConfPackage infra)
        {
            if (bus == null)
            {
                return false;
            }
            bus.InfraProfile = infra;
            return true;
        }

        /// <summary>
        /// Validates the profile exist.
        /// </summary>
        /// <param name="profile">The profile to validate.</param>
        /// <param name="type">The type of module.</param>
        /// <returns></returns>
        public static BusValidationError ValidateProfileExist(IConfPackage profile, string type)
        {
            BusValidationError result = new BusValidationError();
            if (profile == null)
            {
                result.Result = false;
                result.AddError("Cant find that profile.");
                return result;
            }
            // Profiles are looked up by name among the project profiles of the given catalog type
            // ("Device" or "Network" from the callers); a null list is treated as not found.
            List<string> fulllist = ProfileManager.Instance.GetProfileNameListFromCatalogType(type, ProfileLocationEnum.Project);
            if (fulllist == null || !fulllist.Contains(profile.ProfileName))
            {
                result.Result = false;
                result.AddError(string.Format("Cant find profile name: {0}.", profile.ProfileName));
            }
            return result;
        }

        #endregion Public methods
    }
}
