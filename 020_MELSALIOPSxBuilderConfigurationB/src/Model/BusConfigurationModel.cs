/*
 * Static helpers that create, duplicate, rename, add, delete and validate network buses held in an
 * IConfListNetworkBus. CreateNewNetworkBus gives a bus a unique "New Bus" name and binds it to a
 * free bus master from the ConfigurationBuilder dictionary, or builds a placeholder master. It
 * then shapes the infra profile and device list by bus type. DuplicateNetworkBus and RenameBus
 * build on it and on ValidateUniqueBusName, and RenameBus also repoints gateway buses that name
 * the renamed field bus as master. ValidateNetworkBus merges name, profile and device-count checks
 * into one BusValidationError, and the count check reads device limits from the PAC and Gateway
 * catalogs.
 */
using System.Collections.Generic;
using System.Linq;

using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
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
    /// Static bus configuration model.
    /// </summary>
    public partial class BusConfigurationModel
    {
        #region Public Properties

        /// <summary>
        /// Shared by all callers and null until ModulesGatewayList is first read.
        /// </summary>
        private static List<IConfNetworkBusMaster> _modulesGatewayList;
        /// <summary>
        /// Gets the modules gateway list.
        /// </summary>
        /// <returns>List of the gateway</returns>
        public static List<IConfNetworkBusMaster> ModulesGatewayList
        {
            get 
            {
                // Filled on first access only, so later reads return the same cached list
                // instance.
                if (_modulesGatewayList == null)
                {
                    createModulesGatewayList();
                }
                return _modulesGatewayList; 
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Creates the new network bus.
        /// </summary>
        /// <param name="busList">The list of the bus.</param>
        /// <param name="busType">Type of the bus.</param>
        /// <returns></returns>
        public static IConfNetworkBus CreateNewNetworkBus(IConfListNetworkBus busList, BusTypeEnum busType = BusTypeEnum.FIELD)
        {
            // Returns null rather than throwing, and DuplicateNetworkBus passes that null on to
            // its own caller.
            if (busList == null || busList.BusList == null)
            {
                return null;
            }
            // create a default Network bus of the specified type
            IConfNetworkBus newBus = new Conf_NetworkBus();
            // An unused list gets "New Bus0"; later buses get the next free numeric suffix.
            newBus.Name = GetNewNetworkBusName(busList);
            // EnumType must be set before the master lookup below. That lookup takes the first
            // dictionary key of the same bus type whose value is null.
            newBus.EnumType = busType;
            // bind bus and busmaster
            newBus.BusMaster = ConfigurationBuilder.Instance.DictionnaryBusMasterBus.FirstOrDefault(kvp => kvp.Key.BusType == busType && kvp.Value == null).Key;
            // if there is no module corresponding with the type
            if (newBus.BusMaster == null)
            {
                // If gateway bus
                if (newBus.EnumType != BusTypeEnum.FIELD)
                {
                    // For gateway-type buses with no free master, a gateway master is created with
                    // area "Gateway" and the reference of the first gateway module. If
                    // ModulesGatewayList is empty, the reference keeps its constructed value.
                    newBus.BusMaster = new Conf_NetworkGatewayBusMaster(false);
                    newBus.BusMaster.AreaName = "Gateway";
                    // get the 1st gateway module reference for future use
                    IConfNetworkBusMaster gatewayModule = ModulesGatewayList.FirstOrDefault();
                    if (gatewayModule != null)
                    {
                        newBus.BusMaster.ModuleReference = gatewayModule.ModuleReference;
                    }
                }
                else
                {
                    // If this master's ModuleReference is null or empty,
                    // ValidateDeviceCountNetworkBus later reports the bus master as not set.
                    newBus.BusMaster = new Conf_NetworkBusMaster(false);
                }
            }

            // Set infra profile
            if (newBus.EnumType == BusTypeEnum.FIELD)
            {
                // Only field buses get an infra profile, and DuplicateNetworkBus uses its presence
                // to decide whether to copy the source profile.
                newBus.InfraProfile = new Conf_Package();
            }
            else
            {
                newBus.InfraProfile = null;
            }
            // Create empty device list
            if (newBus.EnumType != BusTypeEnum.Safety)
            {
                // Safety buses get no device list, and ValidateDeviceCountNetworkBus skips the
                // device sum for them.
                newBus.DeviceList = new Conf_PackageList();
            }
            else
            {
                newBus.DeviceList = null;
            }
            return newBus;
        }

        /// <summary>
        /// Duplicates the network bus.
        /// </summary>
        /// <param name="busList">The list busdes.</param>
        /// <param name="bus">The bus to duplicate.</param>
        /// <returns></returns>
        public static IConfNetworkBus DuplicateNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus)
        {
            // The copy gets a fresh unique name and its own master binding from
            // CreateNewNetworkBus, so the source's master is not carried over.
            IConfNetworkBus duplicatedBus = CreateNewNetworkBus(busList, bus.EnumType);
            if (duplicatedBus == null)
            {
                return null;
            }

            if (bus.DeviceList != null)
            {
                IConfPackage package_copy;
                // Only ProfileName and Quantity are copied into new packages, so the two buses
                // share no package objects.
                foreach (IConfPackage package in bus.DeviceList.DeviceList)
                {
                    package_copy = new Conf_Package();
                    package_copy.ProfileName = package.ProfileName;
                    package_copy.Quantity = package.Quantity;
                    duplicatedBus.DeviceList.DeviceList.Add(package_copy);
                }
            }
            // Set only when the copy is a field bus. The source has the same type, so its
            // InfraProfile is read.
            if (duplicatedBus.InfraProfile != null)
            {
                duplicatedBus.InfraProfile.ProfileName = bus.InfraProfile.ProfileName;
                duplicatedBus.InfraProfile.Quantity = bus.InfraProfile.Quantity;
            }
            return duplicatedBus;
        }

        /// <summary>
        /// Renames the bus.
        /// </summary>
        /// <param name="busList">List of the buses.</param>
        /// <param name="bus">The bus to rename.</param>
        /// <param name="newName">The new name to set.</param>
        /// <returns></returns>
        public static bool RenameBus(IConfListNetworkBus busList, IConfNetworkBus bus, string newName)
        {
            // check unicity
            BusValidationError result = ValidateUniqueBusName(busList, newName);
            // The check fails only when the name already appears more than once. If exactly one
            // other bus holds "Line A", the count is 1 and the rename goes through.
            if (result.Result == false)
            {
                return false;
            }
            // Only a named field bus can be the master of gateway buses. Those still pointing at
            // the old name are moved to newName before the bus itself is renamed.
            if (bus.EnumType == BusTypeEnum.FIELD && bus.Name != null)
            {
                // Narrows in three steps: non-field buses, then those with a gateway master, then
                // those whose master BusName equals the current name.
                List<IConfNetworkBus> gatewayNetworks = busList.BusList.Where(b => b.EnumType != BusTypeEnum.FIELD).ToList();
                List<IConfNetworkBus> gatewayMasters = gatewayNetworks.Where(b => b.BusMaster is IConfNetworkGatewayBusMaster).ToList();
                List<IConfNetworkBus> associatedGatewaysToMaster = gatewayMasters.Where(b => (b.BusMaster as IConfNetworkGatewayBusMaster).BusName == bus.Name).ToList();
                if (associatedGatewaysToMaster != null)
                {
                    foreach (IConfNetworkBus gateway in associatedGatewaysToMaster)
                    {
                        BusModel.UpdateAssociatedBusMasterToGateway(gateway, newName);
                    }
                }
            }
            // The name is assigned last because the gateway lookup above matches on the old name.
            bus.Name = newName;
            return true;
        }
        #endregion Public Methods

        #region Private methods

        /// <summary>
        /// Recurses with a growing suffix: if "New Bus0" and "New Bus1" are taken, the call with r
        /// = 0 returns "New Bus2".
        /// </summary>
        private static string GetNewNetworkBusName(IConfListNetworkBus busList, int r = 0)
        {
            string result = "New Bus" + r;
            if (busList != null && busList != null)
            {
                if (busList.BusList.Any(b => b.Name == result ))
                 {
                    result = GetNewNetworkBusName(busList, r =r+1) ;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds a network bus to the list.
        /// </summary>
        /// <param name="busList">List of bus.</param>
        /// <param name="bus">The bus to add.</param>
        /// <returns></returns>
        public static bool AddNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus)
        {
            // No name or duplicate check happens here, and any exception from Add is swallowed and
            // reported as false.
            try
            {
                if (busList == null || busList.BusList == null)
                {
                    return false;
                }
                busList.BusList.Add(bus);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the network bus from the list.
        /// </summary>
        /// <param name="busList">The list of bus.</param>
        /// <param name="bus">The bus to delete.</param>
        /// <returns></returns>
        public static bool DeleteNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus)
        {
            if (busList == null || busList.BusList == null)
            {
                return false;
            }
            // Returns false when the bus is not in the list. Gateway buses that named it as master
            // are left unchanged.
            return busList.BusList.Remove(bus);
        }

        /// <summary>
        /// Validates the network bus.
        /// </summary>
        /// <param name="busList">List of buses.</param>
        /// <param name="bus">The bus to check.</param>
        /// <returns></returns>
        public static BusValidationError ValidateNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus)
        {
            BusValidationError result = new BusValidationError();
            if (busList == null || busList.BusList == null)
            {
                result.Result = false;
                result.AddError("Network bus list is empty");
                return result;
            }

            // check unicity of bus name
            BusValidationError check_result = ValidateUniqueBusName(busList, bus.Name);
            // Each check is ANDed into Result and its messages are appended. One failing check
            // fails the whole result, and every message is kept.
            result.Result = result.Result && check_result.Result;
            result.AddError(check_result.Messages);

            // check that each device profile exists
            if (bus.DeviceList != null && bus.DeviceList.DeviceList != null)
            {
                BusValidationError tem_result = new BusValidationError();
                foreach (IConfPackage profile in bus.DeviceList.DeviceList)
                {
                    // Each device package must match a profile name of catalog type "Device" at
                    // project location.
                    check_result = BusModel.ValidateProfileExist(profile, "Device");
                    result.Result = result.Result && check_result.Result;
                    result.AddError(check_result.Messages);
                }
            }
            if (bus.InfraProfile != null)
            {
                // The infra profile is checked against catalog type "Network".
                check_result = BusModel.ValidateProfileExist(bus.InfraProfile, "Network");
                result.Result = result.Result && check_result.Result;
                result.AddError(check_result.Messages);
            }

            // The count check looks the bus up by name, so with duplicate names it measures the
            // first bus that matches.
            check_result = ValidateDeviceCountNetworkBus(busList, bus.Name);
            result.Result = result.Result && check_result.Result;
            result.AddError(check_result.Messages);
            return result;
        }

        /// <summary>
        /// Validates the device count network bus.
        /// </summary>
        /// <param name="busList">The bus list.</param>
        /// <param name="busName">Name of the bus.</param>
        /// <returns></returns>
        public static BusValidationError ValidateDeviceCountNetworkBus(IConfListNetworkBus busList, string busName)
        {
            BusValidationError error_list = new BusValidationError();
            if (busList == null || busList.BusList == null)
            {
                error_list.Result = false;
                // A DeviceCount of -1 marks that no count was computed.
                error_list.DeviceCount = -1;
                error_list.AddError("Network bus list is empty");
                return error_list;
            }

            // Both catalogs must load before any counting, because the bus master's limit may come
            // from either one.
            PACCatalog pac_catalog = CatalogManager.Instance.GetCatalog("PACCatalog") as PACCatalog;
            if (pac_catalog == null)
            {
                error_list.Result = false;
                error_list.DeviceCount = -1;
                error_list.AddError(string.Format("Cannot load catalog {0}", "PACCatalog"));
                return error_list;
            }
            GenericCatalog gateway_catalog = CatalogManager.Instance.GetCatalog("Gateway") as GenericCatalog;
            if (gateway_catalog == null)
            {
                error_list.Result = false;
                error_list.DeviceCount = -1;
                error_list.AddError(string.Format("Cannot load catalog {0}", "Gateway"));
                return error_list;
            }

            IConfNetworkBus bus = busList.BusList.FirstOrDefault(p => p.Name == busName);
            if (bus == null)
            {
                error_list.Result = false;
                error_list.DeviceCount = -1;
                error_list.AddError(string.Format("The bus {0} is not in Network bus list.", busName));
                return error_list;
            }

            if (bus.EnumType != BusTypeEnum.Safety)
            {
                // Sums package quantities, so packages of 3 and 5 give 8. For safety buses
                // DeviceCount keeps its initial value.
                error_list.DeviceCount = bus.DeviceList.DeviceList.Select(p => p.Quantity).Sum();
            }
            //Get limit device count from internal  module
            if (string.IsNullOrEmpty(bus.BusMaster.ModuleReference))
            {
                // Without a master reference no limit can be found, so validation stops here.
                error_list.Result = false;
                error_list.AddError(string.Format("Bus master is not set. Please assign one or add a communication module.", busName));
                return error_list;
            }
            // The limit defaults to 100 when no module or MaxNumberDevices property is found. A
            // value that does not parse sets it to 0, since TryParse writes 0 on failure.
            int limit_device_count = 100;
            // The PAC catalog is searched first, and the Gateway catalog only when no MXXModule
            // matches.
            MXXModule internalBusMaster = pac_catalog.GetProductFromReference<MXXModule>(bus.BusMaster.ModuleReference);
            if (internalBusMaster != null)
            {

                string internalMaxDevices = internalBusMaster.PropertyList.Where(p => p.Name == "MaxNumberDevices").Select(p => p.Value).FirstOrDefault();
                if (internalMaxDevices != null)
                {
                    int.TryParse(internalMaxDevices, out limit_device_count);
                }
            }
            else
            {
                MELSALIO.PSxBuilder.ProductCatalog.Product.Product gatewayBusMaster = gateway_catalog.GetProductFromReference<MELSALIO.PSxBuilder.ProductCatalog.Product.Product>(bus.BusMaster.ModuleReference);
                if (gatewayBusMaster != null)
                {
                    string gatewayMaxDevices = gatewayBusMaster.PropertyList.Where(p => p.Name == "MaxNumberDevices").Select(p => p.Value).FirstOrDefault();
                    if (gatewayMaxDevices != null)
                    {
                        int.TryParse(gatewayMaxDevices, out limit_device_count);
                    }
                }
            }

            // The bus's own devices are checked first and return early, before any gateway devices
            // are added.
            if (error_list.DeviceCount > limit_device_count)
            {
                error_list.Result = false;
                error_list.AddError(string.Format("Device count is over local limit ({0}).", limit_device_count));
                return error_list;
            }

            // Add the devices of the gateway networks attached to this bus
            if (bus.EnumType == BusTypeEnum.FIELD)
            {
                // A field bus also carries the devices of gateway buses whose gateway master names
                // it. For example, 40 own devices plus gateways of 30 and 35 give 105, which fails
                // a limit of 100.
                var gateway_bus = busList.BusList.Where(b => b.BusMaster is Conf_NetworkGatewayBusMaster && b.EnumType == BusTypeEnum.Gateway);
                foreach (IConfNetworkBus customBus in gateway_bus.Where(b => (b.BusMaster as Conf_NetworkGatewayBusMaster).BusName == bus.Name))
                {
                    if (customBus.DeviceList != null && customBus.DeviceList.DeviceList != null)
                    {
                        error_list.DeviceCount += customBus.DeviceList.DeviceList.Select(p => p.Quantity).Sum();
                    }
                }
                if (error_list.DeviceCount > limit_device_count)
                {
                    error_list.Result = false;
                    error_list.AddError(string.Format("Device count is over local limit ({0}) due to gateway network(s).", limit_device_count));
                    return error_list;
                }
            }
            // other case is when busmaster is connected 
            else if (bus.EnumType == BusTypeEnum.Gateway && bus.BusMaster is Conf_NetworkGatewayBusMaster)
            {
                // A gateway linked to a master bus is measured as a share of that master. The
                // total is its own devices, the master's devices and those of every other gateway
                // on the same master.
                if (!string.IsNullOrEmpty((bus.BusMaster as Conf_NetworkGatewayBusMaster).BusName))
                {
                    IConfNetworkBus masterBus = busList.BusList.Where(p =>
                                    p.Name == (bus.BusMaster as Conf_NetworkGatewayBusMaster).BusName).FirstOrDefault();
                    if (masterBus == null)
                    {
                        // If the named master bus is missing, the result returns with only the
                        // local count and no error.
                        return error_list;
                    }
                    if (masterBus.DeviceList != null && masterBus.DeviceList.DeviceList != null)
                    {
                        error_list.DeviceCount += masterBus.DeviceList.DeviceList.Select(p => p.Quantity).Sum();
                    }
                    // This bus is excluded by name because its devices are already in the count.
                    var otherNetworkBus = busList.BusList.Where(b => b.Name != busName &&
                        b.EnumType == BusTypeEnum.Gateway && b.BusMaster is Conf_NetworkGatewayBusMaster &&
                        (b.BusMaster as Conf_NetworkGatewayBusMaster).BusName == masterBus.Name);
                    foreach (IConfNetworkBus customBus in otherNetworkBus)
                    {
                        if (customBus.DeviceList != null && customBus.DeviceList.DeviceList != null)
                        {
                            error_list.DeviceCount += customBus.DeviceList.DeviceList.Select(p => p.Quantity).Sum();
                        }
                    }
                    // The master limit comes only from the PAC catalog. It falls back to 100 when
                    // the module is missing or its property is absent or does not parse, which
                    // overrides the 0 that TryParse writes.
                    MXXModule master = pac_catalog.GetProductFromReference<MXXModule>(masterBus.BusMaster.ModuleReference);
                    int limit_master_count = 100;
                    if (master == null || !int.TryParse(master.PropertyList.Where(p => p.Name == "MaxNumberDevices").Select(p => p.Value).FirstOrDefault(), out limit_master_count))
                    {
                        limit_master_count = 100;
                    }
                    // No early return here, so control reaches the final return with the error
                    // recorded.
                    if (error_list.DeviceCount > limit_master_count)
                    {
                        error_list.Result = false;
                        error_list.AddError(string.Format("Device count is over the master module limit ({0}).", limit_master_count));
                    }
                }
            }
            return error_list;
        }

        /// <summary>
        /// Validates the unique name of the bus.
        /// </summary>
        /// <param name="busList">The list of the bus.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static BusValidationError ValidateUniqueBusName(IConfListNetworkBus busList, string name)
        {
            BusValidationError result = new BusValidationError();
            if (busList == null || busList.BusList == null)
            {
                result.Result = false;
                result.AddError(string.Format("Network bus list is empty", name));
                return result;
            }
            // The bus being checked is usually in the list itself and counts once. A second bus
            // with the same name raises the count to 2 and fails.
            if (busList.BusList.Count(b => b.Name == name) > 1)
            {
                result.Result = false;
                result.AddError(string.Format("A network bus has already the following name : {0}.", name));
            }
            return result;
        }

        #endregion Private methods
    }
}
