/*
 * Static helpers that edit a network bus's device list: adding merges packages by profile name,
 * removing deletes one entry, and updating swaps in a whole new list. Each returns false instead
 * of throwing when the bus, its device list holder or the inner list is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model
{
    public class ProfileListModel
    {
        /// <summary>
        /// Only one entry is kept per profile name, so a package whose profile is already listed
        /// raises that entry's Quantity by one and is not stored itself. For example, adding a
        /// profile whose entry holds 2 leaves one entry holding 3.
        /// </summary>
        public static bool AddDeviceToBus(IConfNetworkBus bus, IConfPackage package)
        {
            try
            {
                if (bus == null || bus.DeviceList == null || bus.DeviceList.DeviceList == null)
                {
                    return false;
                }

                if (bus.DeviceList.DeviceList.Count(p => p.ProfileName == package.ProfileName) == 0) // No device of this profile in list
                {
                    bus.DeviceList.DeviceList.Add(package);
                }
                else
                {
                    bus.DeviceList.DeviceList.FirstOrDefault(p => p.ProfileName == package.ProfileName).Quantity += 1;// Increase quantity by 1
                }

                return true;
            }
            catch
            {
                // Any exception thrown while matching or adding, such as reading ProfileName from
                // a null package when the list already has entries, is reported as false.
                return false;
            }
        }

        public static bool RemoveDeviceFromBus(IConfNetworkBus bus, IConfPackage package)
        {           
            if (bus == null || bus.DeviceList == null || bus.DeviceList.DeviceList== null)
            {
                return false;
            }

            // The matching entry is deleted as a whole, so a Quantity above one is not reduced.
            return bus.DeviceList.DeviceList.Remove(package as Conf_Package);
        }

        public static bool UpdateDeviceListForBus(IConfNetworkBus bus, List<IConfPackage> packageList)
        {
            if (bus == null || bus.DeviceList == null|| bus.DeviceList.DeviceList == null)
            {
                return false;
            }

            try
            {
                // The existing list is only checked for null and is then replaced by the given
                // list as it is.
                bus.DeviceList.DeviceList = packageList;
                return true;
            }
            catch
            {
                return false;
            }
        }        
    }
}
