/*
 * Creates, renames and copies control units, each paired with an automatic configuration from one
 * shared AutomaticConfigurationModel. Both New overloads build a ControlUnitDataModel; the longer
 * one also takes a ready automatic configuration and a ConfigurationV3, and uses a fresh automatic
 * configuration when none is given. Copy clones the source's automatic configuration through the
 * shared model, rebuilds its ConfigurationV3 tree node by node, and passes both to the longer New.
 * Rename checks the name with CheckName and reports failure through the application logger and a
 * false return instead of throwing.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

using ControlUnitConfigurationDataModel = MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.ControlUnitConfigurationDataModel;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	public class ControlUnitModel
	{
		public const string DEFAULT_CONTROL_UNIT_NAME_PREFIX = "Control unit";
		public const string DEFAULT_CONTROL_UNIT_COPY_NAME_PREFIX = "Copy of";

		/// <summary>
		/// Shared by all New and Copy calls on this model. Its New(true) result supplies the
		/// automatic configuration whenever the caller gives none.
		/// </summary>
		private readonly AutomaticConfigurationModel _automaticConfigurationModel = new AutomaticConfigurationModel();

		#region Public methods

		/// <summary>
		/// Only null and empty names are rejected, so a whitespace-only name such as " " passes.
		/// </summary>
		public bool CheckName( string name )
		{
			return string.IsNullOrEmpty( name ) ? false : true;
		}

		/// <summary>
		/// Returns false and leaves the control unit unchanged when CheckName fails. The asserts
		/// run only in debug builds, so in release a null newName reaches CheckName and is rejected
		/// there.
		/// </summary>
		public bool Rename( IControlUnit controlUnit, string newName )
		{
			System.Diagnostics.Debug.Assert( newName != null );

			System.Diagnostics.Debug.Assert( controlUnit!= null );

			if( !this.CheckName( newName ) ) {
				ApplicationContext.Logger.Error( "'{0}' is not a valid control unit name.", true, controlUnit.Name, newName );
				return false;
			}

			controlUnit.Name = newName;

			return true;
		}

		/// <summary>
		/// Gives the new unit a fresh automatic configuration and does not set OldConfiguration.
		/// </summary>
		public IControlUnit New( string name )
		{
			this.CheckName( name );

			return new ControlUnitDataModel {
				Name = name,
				AutomaticConfiguration = this._automaticConfigurationModel.New( true ),
			};
		}

		/// <summary>
		/// A null automaticConfiguration is replaced with a fresh one from the shared model.
		/// generatedControlUnit is stored as OldConfiguration exactly as given, including null.
		/// </summary>
		public IControlUnit New( String name, ControlUnitConfigurationDataModel automaticConfiguration = null,ConfigurationV3 generatedControlUnit = null)
		{
			this.CheckName( name );

			return new ControlUnitDataModel {
				Name = name,
				AutomaticConfiguration = ( automaticConfiguration == null ) ? this._automaticConfigurationModel.New( true ) : automaticConfiguration,
				OldConfiguration = generatedControlUnit,
			};
		}

		/// <summary>
		/// source must be non-null, because its AutomaticConfiguration and OldConfiguration are
		/// read unconditionally.
		/// </summary>
		public IControlUnit Copy( string name, IControlUnit source )
		{
			System.Diagnostics.Debug.Assert( source != null );
			this.CheckName( name );

			ControlUnitConfigurationDataModel newAutomaticConfiguration = this._automaticConfigurationModel.Copy( source.AutomaticConfiguration );

			// The explicit cast throws InvalidCastException if OldConfiguration holds an object
			// that is not a ConfigurationV3. A null value passes through as null.
			ConfigurationV3 sourceConfiguration = (ConfigurationV3)source.OldConfiguration;
			// This object is created even when the source has no legacy configuration, so the copy
			// then gets an empty ConfigurationV3 rather than null.
			ConfigurationV3 copiedConfiguration = new ConfigurationV3();
			if(sourceConfiguration!=null)
			{
				// Each level below gets its own new list, so adding to the copy never changes the
				// source's lists. Scalar properties are assigned one by one.
				copiedConfiguration.Bus = new List<IConfBus>();
				//Configuration
				copiedConfiguration.Type = sourceConfiguration.Type;
				copiedConfiguration.Version = sourceConfiguration.Version;
				copiedConfiguration.IsAccessoriesAlreadyEdited = sourceConfiguration.IsAccessoriesAlreadyEdited;
				copiedConfiguration.FileHash = sourceConfiguration.FileHash;

				//BUS
				foreach (IConfBus sourceBus in sourceConfiguration.Bus)
				{
					IConfBus newBus = new Conf_Bus();
					newBus.Island = new List<IConfIsland>();
					newBus.Drop = new List<IConfDrop>();
					newBus.Num = sourceBus.Num;
					newBus.Name = sourceBus.Name;
					newBus.Type = sourceBus.Type;
					newBus.HeadPos = sourceBus.HeadPos;

					// A bus whose Drop list is null gets an empty list in the copy.
					if (sourceBus.Drop != null)
					{
						foreach (IConfDrop sourceDrop in sourceBus.Drop)
						{
							IConfDrop newDrop = new Conf_Drop();
							newDrop.Rack = new List<IConfRack>();
							newDrop.AreaName = sourceDrop.AreaName;
							newDrop.Num = sourceDrop.Num;
							newDrop.Type = sourceDrop.Type;
							foreach (IConfRack sourceRack in sourceDrop.Rack)
							{
								IConfRack newRack = new Conf_Rack();
								newRack.Module = new List<IConfModule>();
								newRack.Num = sourceRack.Num;
								newRack.Pos = sourceRack.Pos;
								newRack.Ref = sourceRack.Ref;
								newRack.Size = sourceRack.Size;
								newRack.Description = sourceRack.Description;
								newRack.Accessories = new List<IConfAccessory>();
								// Accessories are added by reference, so the copied rack and the
								// source rack share the same accessory instances. The same holds
								// for the module and STB module accessories below.
								foreach(IConfAccessory acc in sourceRack.Accessories)
								{
									newRack.Accessories.Add(acc);
								}

								//Modules
								foreach (IConfModule sourceModule in sourceRack.Module)
								{
									IConfModule newModule = new Conf_Module();
									newModule.Pos = sourceModule.Pos;
									newModule.Ref = sourceModule.Ref;
									newModule.Size = sourceModule.Size;
									newModule.Description = sourceModule.Description;
									newModule.Accessories = new List<IConfAccessory>();
									foreach (IConfAccessory acc in sourceModule.Accessories)
									{
										newModule.Accessories.Add(acc);
									}

									newRack.Module.Add(newModule);
								}
								newDrop.Rack.Add(newRack);
							}
							newBus.Drop.Add(newDrop);
						}
					}

					//Islands
					foreach (IConfIsland sourceIsland in sourceBus.Island)
					{
						// Islands follow the same nesting as drops: each island is rebuilt, then
						// its segments, then each segment's STB modules.
						IConfIsland newIsland = new Conf_Island();
						newIsland.Segment = new List<IConfSegment>();
						newIsland.AreaName = sourceIsland.AreaName;
						newIsland.IslandKey = sourceIsland.IslandKey;
						newIsland.Length = sourceIsland.Length;
						newIsland.NbModulesConfigured = sourceIsland.NbModulesConfigured;

						foreach (IConfSegment sourceSegment in sourceIsland.Segment)
						{
							IConfSegment newSegment = new Conf_Segment();
							newSegment.Module = new List<IConfSTBModule>();
							newSegment.Index = sourceSegment.Index;
							newSegment.Length = sourceSegment.Length;
							newSegment.NbAuxPowerSupply = sourceSegment.NbAuxPowerSupply;
							newSegment.Accessories = new List<IConfAccessory>();

							foreach (IConfSTBModule sourceSTBModule in sourceSegment.Module)
							{
								IConfSTBModule newSTBModule = new Conf_STB_Module();
								newSTBModule.Description = sourceSTBModule.Description;
								newSTBModule.Pos = sourceSTBModule.Pos;
								newSTBModule.Ref = sourceSTBModule.Ref;
								newSTBModule.Accessories = new List<IConfAccessory>();
								foreach (IConfAccessory acc in sourceSTBModule.Accessories)
								{
									newSTBModule.Accessories.Add(acc);
								}

								newSegment.Module.Add(newSTBModule);
							}

							newIsland.Segment.Add(newSegment);
						}

						newBus.Island.Add(newIsland);
					}
					copiedConfiguration.Bus.Add(newBus);
				}


				// Network buses are copied only when both NetworkBus and its BusList are non-null.
				// Otherwise the copy keeps whatever NetworkBus a new ConfigurationV3 starts with.
				if (sourceConfiguration.NetworkBus != null)
				{
					if (sourceConfiguration.NetworkBus.BusList != null)
					{
						copiedConfiguration.NetworkBus = new Conf_ListNetworkBus();
						copiedConfiguration.NetworkBus.BusList = new List<IConfNetworkBus>();
						foreach (IConfNetworkBus netBus in sourceConfiguration.NetworkBus.BusList)
						{
							IConfNetworkBus newBusNetwork = new Conf_NetworkBus();
							newBusNetwork.EnumType = netBus.EnumType;
							newBusNetwork.Name = netBus.Name;
							newBusNetwork.Type = netBus.Type;
							if (netBus.BusMaster != null)
							{
								// A gateway master keeps its concrete type and its BusName, while
								// any other master becomes a plain Conf_NetworkBusMaster. The
								// shared master fields below are then copied onto either kind.
								if (netBus.BusMaster is IConfNetworkGatewayBusMaster)
								{
									IConfNetworkGatewayBusMaster gatewayMaster = new Conf_NetworkGatewayBusMaster();
									gatewayMaster.BusName = (netBus.BusMaster as IConfNetworkGatewayBusMaster).BusName;
									newBusNetwork.BusMaster = gatewayMaster;
								}
								else
								{
									newBusNetwork.BusMaster = new Conf_NetworkBusMaster();
								}
								newBusNetwork.BusMaster.AreaName = netBus.BusMaster.AreaName;
								newBusNetwork.BusMaster.Bus = netBus.BusMaster.Bus;
								newBusNetwork.BusMaster.BusType = netBus.BusMaster.BusType;
								newBusNetwork.BusMaster.DisplayModuleName = netBus.BusMaster.DisplayModuleName;
								newBusNetwork.BusMaster.Drop = netBus.BusMaster.Drop;
								newBusNetwork.BusMaster.ModuleReference = netBus.BusMaster.ModuleReference;
								newBusNetwork.BusMaster.Pos = netBus.BusMaster.Pos;
								newBusNetwork.BusMaster.Rack = netBus.BusMaster.Rack;
							}

							// Device packages are rebuilt with only ProfileName and Quantity, and
							// only when both list levels are non-null.
							if (netBus.DeviceList != null)
							{
								if (netBus.DeviceList.DeviceList != null)
								{
									newBusNetwork.DeviceList = new Conf_PackageList();
									newBusNetwork.DeviceList.DeviceList = new List<IConfPackage>();
									foreach (IConfPackage dev in netBus.DeviceList.DeviceList)
									{
										IConfPackage newPackage = new Conf_Package();
										newPackage.ProfileName = dev.ProfileName;
										newPackage.Quantity = dev.Quantity;

										newBusNetwork.DeviceList.DeviceList.Add(newPackage);
									}
								}
							}
							// InfraProfile is likewise copied as a new Conf_Package holding
							// ProfileName and Quantity.
							if (netBus.InfraProfile != null)
							{
								newBusNetwork.InfraProfile = new Conf_Package();
								newBusNetwork.InfraProfile.ProfileName = netBus.InfraProfile.ProfileName;
								newBusNetwork.InfraProfile.Quantity = netBus.InfraProfile.Quantity;
							}

							copiedConfiguration.NetworkBus.BusList.Add(newBusNetwork);
						}
					}
				}
			}

			// New replaces the cloned automatic configuration only if it is null, and stores
			// copiedConfiguration as OldConfiguration.
			return this.New( name, newAutomaticConfiguration,copiedConfiguration);
		}

		#endregion

	}
}
