/*
 * Converts loaded configuration files between the V2 layout, where the type and bus list sit under
 * a Global node, and the flat V3 layout. Both methods report success through the ref flag, which
 * starts false and turns true only after the new object is built. On any exception they log the
 * message and return null with the flag still false. The new bus lists are fresh lists that hold
 * the same bus objects as the source.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    public class ConfigurationConverterV3
    {
        public static ConfigurationV2 Convert_ConfigurationLoadedFile_V3ToV2(ConfigurationV3 Conf, ref bool result)
        {
            result = false;

            try
            {
                ConfigurationV2 newConfV2 = new ConfigurationV2();
                newConfV2.FileHash = Conf.FileHash;
                newConfV2.Version = Conf.Version;

                newConfV2.GlobalNode = new Global();
                newConfV2.GlobalNode.Type = Conf.Type;
                newConfV2.GlobalNode.Bus = new System.Collections.Generic.List<IConfBus>(Conf.Bus);

                result = true;

                return newConfV2;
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
                ConfigurationV3 newConfV3 = new ConfigurationV3();
                newConfV3.FileHash = Conf.FileHash;
                newConfV3.Version = Conf.Version;
                newConfV3.Type = Conf.GlobalNode.Type;
                newConfV3.Bus = new System.Collections.Generic.List<IConfBus>(Conf.GlobalNode.Bus);

                // Refresh Devices to Modules
                foreach (IConfBus bus in newConfV3.Bus)
                {
                    foreach (IConfDrop drop in bus.Drop)
                    {
                        foreach (IConfRack rack in drop.Rack)
                        {
                            if (rack.Device != null)
                            {
                                // Replaces the module list with a copy of the device list, then
                                // empties Device. A rack with devices A and B ends with modules A
                                // and B and no devices, and any modules it had before are dropped.
                                // Because the bus objects are shared with Conf, the source racks
                                // change too.
                                rack.Module = new System.Collections.Generic.List<IConfModule>(rack.Device);
                                rack.Device.Clear();
                            }
                        }
                    }
                }

                // refresh network bus
                newConfV3.NetworkBus = new Conf_ListNetworkBus( );
                // A V2 file with no BusList element leaves NetworkBus null, which becomes an empty
                // list here.
                if (Conf.GlobalNode.NetworkBus != null)
                    newConfV3.NetworkBus.BusList = new System.Collections.Generic.List<IConfNetworkBus>( Conf.GlobalNode.NetworkBus.BusList );
                else
                    newConfV3.NetworkBus.BusList = new System.Collections.Generic.List<IConfNetworkBus>( );

                result = true;

                return newConfV3;
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error(e.Message);
            }

            return null;
        }
    }
}
