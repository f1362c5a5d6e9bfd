/*
 * Converts configurations between the V3 shape, whose racks hold a Module list, and the V2 shape,
 * whose racks hold a Device list under a Global node. Both methods copy the bus and network bus
 * lists shallowly, so the rack objects are shared with the input and are changed in place, with
 * items moved rather than duplicated. Each sets result to true only on success; otherwise it logs
 * the exception message and returns null.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
	public class ConfigurationConverterV3
    {
        public static ConfigurationV2 Convert_ConfigurationLoadedFile_V3ToV2(ConfigurationV3 Conf, ref bool result)
        {
            // result is reset first, so the caller sees false unless the whole conversion
            // finishes.
            result = false;
            try
            {
                ConfigurationV2 OldConf = new ConfigurationV2();
                OldConf.FileHash = Conf.FileHash;
                OldConf.Version = Conf.Version;
                OldConf.GlobalNode = new Global();
                OldConf.GlobalNode.Type = Conf.Type;
                // The new list holds the same bus objects as Conf, so the rack edits below also
                // change the V3 input.
                OldConf.GlobalNode.Bus = new List<IConfBus>(Conf.Bus);
                foreach (IConfBus bus in OldConf.GlobalNode.Bus)
                {
                    IConfBusMxx busMxx = bus as IConfBusMxx;
                    if (busMxx == null || busMxx.Drop == null)
                    {
                        continue;
                    }
                    foreach (IConfDrop drop in busMxx.Drop)
                    {
                        if (drop.Rack == null)
                        {
                            continue;
                        }
                        foreach (IConfRack rack in drop.Rack)
                        {
                            // Modules of a V3 rack are copied back into the device list of the V2 rack
                            IConfRackV3 rackV3 = rack as IConfRackV3;
                            IConfRackV2 rackV2 = rack as IConfRackV2;
                            // A rack must implement both rack interfaces and have a module list;
                            // any other rack is skipped unchanged, as are non-Mxx buses and null
                            // drop or rack lists.
                            if (rackV3 == null || rackV2 == null || rackV3.Module == null)
                            {
                                continue;
                            }
                            // Device is reached through the non-generic IList; if it is not one,
                            // the rack keeps its modules and gets no devices.
                            System.Collections.IList devices = rackV2.Device as System.Collections.IList;
                            if (devices != null)
                            {
                                devices.Clear();
                                foreach (IConfModule module in rackV3.Module)
                                {
                                    devices.Add(module);
                                }
                                // Modules are cleared after copying so each device lives only in
                                // the V2 device list.
                                rackV3.Module.Clear();
                            }
                        }
                    }
                }

                // When the V3 network bus or its list is null, the V2 global node's NetworkBus is
                // left as Global created it.
                if (Conf.NetworkBus != null && Conf.NetworkBus.BusList != null)
                {
                    OldConf.GlobalNode.NetworkBus = new Conf_ListNetworkBus();
                    OldConf.GlobalNode.NetworkBus.BusList = new List<IConfNetworkBus>(Conf.NetworkBus.BusList);
                }
                
                result = true;
                return OldConf;
                
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error(e.Message);                
            }
            return null;
        }

        public static ConfigurationV3 Convert_AutoConfigurationLoadedFile_V2ToV3(ConfigurationV2 Conf, ref bool result)
        {
            result = false;
            
            try
            {
                ConfigurationV3 NewConf = new ConfigurationV3();
                NewConf.FileHash = Conf.FileHash;
                NewConf.Version = Conf.Version;
                NewConf.Type = Conf.GlobalNode.Type;
                NewConf.Bus = new List<IConfBus>(Conf.GlobalNode.Bus);
                foreach (IConfBus bus in NewConf.Bus)
                {
                    // Unlike the reverse conversion, buses and racks are cast directly, so a
                    // non-Mxx bus or a null Drop or Rack list throws and ends in the catch with a
                    // null result.
                    foreach (IConfDrop drop in ((IConfBusMxx)bus).Drop)
                    {
                        foreach (IConfRack rack in drop.Rack)
                        {
                            // Devices of a V2 rack are moved into the module list of the V3 rack
                            IConfRackV2 rackV2 = (IConfRackV2)rack;
                            // Module gets a copy of the device list, and the device list is then
                            // emptied, so each item sits in one list only; a null Device leaves
                            // Module untouched.
                            if (rackV2.Device != null)
                            {
                                ((IConfRackV3)rack).Module = new List<IConfModule>(rackV2.Device);
                                rackV2.Device.Clear();                                
                            }
                        }
                    }
                }

                // On success NetworkBus is always created, with an empty BusList when V2 has no
                // network bus; a V2 network bus with a null BusList throws in the list copy.
                NewConf.NetworkBus = new  Conf_ListNetworkBus();
                if (Conf.GlobalNode.NetworkBus != null)
                {
                    NewConf.NetworkBus.BusList = new List<IConfNetworkBus>(Conf.GlobalNode.NetworkBus.BusList);
                }
                else
                {
                    NewConf.NetworkBus.BusList = new List<IConfNetworkBus>();
                }
                
                result = true;
                return NewConf;
            }
            catch(Exception e)
            {
                ApplicationContext.Logger.Error(e.Message);
                return null;
            }
        }
    }
}
