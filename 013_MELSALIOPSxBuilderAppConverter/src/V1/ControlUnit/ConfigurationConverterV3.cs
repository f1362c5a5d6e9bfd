/*
 * Converts loaded configuration files between the V3 layout and the V2 layout, where V2 nests the
 * type and buses under a Global node. Both methods set the ref flag to true only after the new
 * object is built. On any exception they log its message and return null, leaving the flag false.
 */
#region

using System;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

#endregion

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	public class ConfigurationConverterV3
	{
		#region Static Methods

		public static ConfigurationV2 Convert_ConfigurationLoadedFile_V3ToV2(ConfigurationV3 conf, ref bool result)
		{
			result = false;
			try
			{
				var newConfV2 = new ConfigurationV2()
				{
					FileHash = conf.FileHash,
					Version = conf.Version,
					GlobalNode = new Global()
					{
						Type = conf.Type,
						Bus = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfBus>(conf.Bus)
					}
				};

				result = true;

				return newConfV2;
			}
			catch(Exception ex)
			{
				ApplicationContext.Logger.Error(ex.Message);
			}
			return null;
		}

		public static ConfigurationV3 Convert_AutoConfigurationLoadedFile_V2ToV3(ConfigurationV2 conf, ref bool result)
		{
			result = false;
			try
			{
				var newConfV3 = new ConfigurationV3()
				{
					FileHash = conf.FileHash,
					Version = conf.Version,
					Type = conf.GlobalNode.Type,
					Bus = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfBus>(conf.GlobalNode.Bus)
				};

				// Rack device entries become module entries, and the copy is taken before Device
				// is cleared. The new bus list holds the same bus objects, so the racks in the
				// source V2 configuration lose their devices too.
				foreach (var rack in newConfV3.Bus.SelectMany(bus => bus.Drop.SelectMany(drop => drop.Rack.Where(rack => rack.Device != null))))
				{
					rack.Module = new System.Collections.Generic.List<Interface.Plant.Legacy.IConfModule>(rack.Device);
					rack.Device.Clear();
				}

				// A V2 file without a BusList gives an empty network bus list rather than null.
				newConfV3.NetworkBus = new Conf_ListNetworkBus()
				{
					BusList = conf.GlobalNode.NetworkBus != null ? new System.Collections.Generic.List<Interface.Plant.Legacy.IConfNetworkBus>(conf.GlobalNode.NetworkBus.BusList) : new System.Collections.Generic.List<Interface.Plant.Legacy.IConfNetworkBus>()
				};

				result = true;

				return newConfV3;
			}
			catch (Exception ex)
			{
				ApplicationContext.Logger.Error(ex.Message);
			}
			return null;		
		}
	#endregion
	}
}
