using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
	/// <summary>
	/// Data model for the control unit.
	/// </summary>
	public class ControlUnitDataModel : Item, IControlUnit
	{
		/// <summary>
		/// Backing store shared by BusListDataModel and SerializedBusList, so both properties
		/// always view the same buses.
		/// </summary>
		private List<IBus> _BusListDataModel;

		/// <summary>
		/// Last list handed out by SerializedBusList. Buses added to it are merged into
		/// _BusListDataModel the next time BusListDataModel is read.
		/// </summary>
		private List<BusDataModel> _SerializedBusList;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ControlUnitDataModel()
		{
			// Both lists start empty rather than null, so IsNumberOfDropsTooHigh can read
			// PartialAreaListDataModel.Count on a fresh instance.
			PartialAreaListDataModel = new List<IArea>();
			BusListDataModel = new List<IBus>();
		}

		#region Serialized properties

		/// <summary>
		/// Comment.
		/// </summary>
		[DefaultValue(null)]
		[XmlAttribute(AttributeName = "Comment")]
		public string Comment { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Fonrage file hash.
		/// </summary>
		[XmlAttribute(AttributeName = "FileHash")]
		public string FileHash { get; set; }

		/// <summary>
		/// Fonrage file version.
		/// </summary>
		[XmlAttribute(AttributeName = "Version")]
		public string Version { get; set; }


		/// <summary>
		/// Configuration of the control unit.
		/// </summary>
		[XmlIgnore]
		public IControlUnitConfiguration AutomaticConfiguration { get; set; }

		/// <summary>
		/// Topology of the last configuration that was generated.
		/// </summary>
		[XmlIgnore]
		public IControlUnitTopology LastGeneratedTopology { get; set; }

		/// <summary>
		/// Partial area list data model.
		/// </summary>
		[XmlIgnore]
		public List<IArea> PartialAreaListDataModel { get; set; }

		/// <summary>
		/// Unprocessed bus configuration list (bus to create with its configuration passed on by the User).
		/// This list must be empty once "resolve" process has been run.
		/// </summary>
		[XmlIgnore]
		public List<IBus> BusListDataModel
		{
			get
			{
				if (_SerializedBusList != null)
				{
					_BusListDataModel.AddRange(_SerializedBusList.Where(b => !_BusListDataModel.Contains(b)).ToList());
					_SerializedBusList = null;
				}
				return _BusListDataModel;
			}

			set
			{
				_SerializedBusList = null;
				_BusListDataModel = value;
			}
		}

		/// <summary>
		/// Unprocessed bus configuration list (bus commands to create with their configuration passed on by the User).
		/// This list must be empty once "resolve" process has been run.
		/// </summary>
		[XmlArray("Buses")]
		public List<BusDataModel> SerializedBusList
		{
			get
			{
				// Each element is cast to BusDataModel, so an IBus of any other type makes Cast
				// throw InvalidCastException while serializing. The returned list is kept, and
				// buses added to it are merged into the model when BusListDataModel is next read.
				_SerializedBusList = BusListDataModel.Cast<BusDataModel>().ToList();
				return _SerializedBusList;
			}

			set
			{
				// The deserialized list is copied into a new IBus list, replacing whatever buses
				// were held before.
				BusListDataModel = value.Cast<IBus>().ToList();
			}
		}

		/// <summary>
		/// Legacy configuration.
		/// This property is used only for editor-core communication.
		/// </summary>
		public ILegacyConfiguration OldConfiguration { get; set; }
		#endregion


		#region Operation result

		/// <summary>
		///	IsNumberOfRackTooHigh.
		/// </summary>
		/// <param name="cpu">CPU or RIO adaptator (for main area) or CRA (for daughter area).</param>
		/// <param name="area">Area to check.</param>
		/// <returns>Operation result.</returns>
		public IOperationResult IsNumberOfRackTooHigh(IMXXModule cpu, IArea area)
		{
			// Only local and remote areas hold drops. Every other area kind passes without a
			// check, and the cast below relies on this filter.
			if (!(area is ILocalArea || area is IRemoteArea))
				return OperationResult.GetGoodOperationResult();
			IDropArea dropArea = (IDropArea)area;
			// A local area is measured by its first drop only. The drop list must therefore hold
			// at least one drop.
			int rackCount = dropArea.DropList[0].RackList.Count;
			if (area is ILocalArea && cpu != null)
			{
				// The CPU's "MaxRackExtensions" property is compared with the rack count. For
				// example, 4 racks against a limit of 3 fails.
				var maxRackExtensions = cpu.GetPropertyValue<int>("MaxRackExtensions");

				return rackCount > maxRackExtensions
				? OperationResult.GetBadOperationResult($"In area {area.Name}, the number of rack is too important for selected CPU (max {maxRackExtensions}) !")
				: OperationResult.GetGoodOperationResult();
			}
			else
			{
				int craMaxRack = 0;
				// The projection is lazy, so each drop's lambda runs just before Any tests that
				// drop. rackCount therefore holds the rack count of the drop being tested, and
				// each drop needs at least one rack.
				return dropArea.DropList.Select(drop =>
					{
						rackCount = drop.RackList.Count;
						return drop.RackList[0];
					})
					.Select(firstRack => firstRack.AssociatedModulePool.ModulePackageList.FirstOrDefault(mod => mod.Module.Type == "RIO_DROP_ADAPTOR_MODULE"))
					.Any(cra =>
					{
						// The limit comes from the adaptor module on the drop's first rack.
						// Because Any stops at the first drop over its limit, craMaxRack in the
						// message is the value in force for that drop.
						if (cra != null)
							craMaxRack = cra.Module.GetPropertyValue<int>("MaxRackExtensions");
						return (rackCount > craMaxRack);
					})
				? OperationResult.GetBadOperationResult($"In area {area.Name}, the number of rack is too important for selected CRA (max {craMaxRack}) !")
				: OperationResult.GetGoodOperationResult();
			}
		}

		/// <summary>
		///	IsThereAnyModulesOnNonMatchingRacks.
		/// </summary>
		/// <param name="cpu"></param>
		/// <param name="area"></param>
		/// <returns></returns>
		public IOperationResult IsThereAnyModulesOnNonMatchingRacks(IMXXModule cpu, IArea area)
		{
			IDropArea dropArea = (IDropArea)area;
			var module = string.Empty;
			// A rack at index 0 is the "Main" rack and every later rack is "Extended". Any area
			// that is not local uses the "Remote" prefix, so the allowed-rack entries look like
			// "LocalMain" or "RemoteExtended".
			return dropArea.DropList.All(d => d.RackList.All(r =>
				r.AssociatedModulePool.ModulePackageList.All(m =>
				{
					var allowedToBeOnRack = ((IMXXModule)m.Module).AllowedRack.Contains((area is ILocalArea) ? $"Local{(d.RackList.IndexOf(r) == 0 ? "Main" : "Extended")}" : $"Remote{(d.RackList.IndexOf(r) == 0 ? "Main" : "Extended")}");
					// All stops at the first module that is not allowed, so the message names only
					// that module's reference.
					if (allowedToBeOnRack)
						return true;
					module = m.Module.Reference;
					return false;
				})
			)) ? OperationResult.GetGoodOperationResult()
			   : OperationResult.GetBadOperationResult($"Some modules could not be placed on their appropriate rack. Lower quantity of the following module {module} or increase size of racks.");
		}

		/// <summary>
		///	IsThereAnyEthernetModulesOnNonEthernetRacks.
		/// </summary>
		/// <param name="area">Area involved.</param>
		/// <returns>Operation result.</returns>
		public IOperationResult IsThereAnyEthernetModulesOnNonEthernetRacks(IArea area)
		{
			var dropArea = (IDropArea)area;
			string module = string.Empty;
			// Only extension racks (index above 0) are searched. A module that requires an
			// Ethernet rack fails the check only when it sits past the first rack, and the message
			// names the first one found.
			return dropArea.DropList.Any(d => d.RackList.Any(r => d.RackList.IndexOf(r) != 0
					&& r.AssociatedModulePool.ModulePackageList.Any(m =>
							{
								if (!((IMXXModule)m.Module).RequiresEthernetRack)
									return false;
								module = m.Module.Reference;
								return true;
							}
						)))
				? OperationResult.GetBadOperationResult($"Number of Ethernet modules too high. Lower quantity of the following module {module}.")
				: OperationResult.GetGoodOperationResult();
		}

		/// <summary>
		///	IsNumberOfDropsTooHigh.
		/// </summary>
		/// <param name="cpu">CPU or RIO adaptator (for main area) or CRA (for daughter area).</param>
		/// <param name="minimumDropNumberRequired">	Generate CONFIGURATION_PB entry with minimum number of drop equal to.</param>
		/// <returns>Operation result.</returns>
		public IOperationResult IsNumberOfDropsTooHigh(IMXXModule cpu, int minimumDropNumberRequired = 0)
		{
			// With no partial areas there is nothing to count, and the CPU is not read. In that
			// case cpu may be null.
			if (PartialAreaListDataModel.Count == 0)
				return OperationResult.GetGoodOperationResult();
			// Retrieve module quantity plus all associated module quantities
			var dropNumber = PartialAreaListDataModel.Sum(a => (a is IRemoteArea) ? ((IRemoteArea)a).DropList.Count : 0);
			var maxRemoteDrop = cpu.GetPropertyValue<int>("MaxRemoteDrop");

			IOperationResult opRes = null;
			opRes = (dropNumber > maxRemoteDrop)
				? OperationResult.GetBadOperationResult($"The number of drop is too important for selected CPU (max {maxRemoteDrop}) !")
				: OperationResult.GetGoodOperationResult();
			// The minimum-drop request is checked against the same limit. If the drop count
			// already failed, the second error is added to that result as an event, so both
			// messages reach the caller.
			if (minimumDropNumberRequired > maxRemoteDrop)
			{
				if (opRes.IsOperationSuccessful)
					opRes = OperationResult.GetBadOperationResult("Number of minimum drop requested too important for selected CPU !");
				else
					opRes.AddEvent("Number of minimum drop requested too important for selected CPU !", EventType.Error);
				return opRes;
			}
			return opRes;
		}

		/// <summary>
		/// IsNumberOfChannelsForDropTooHigh.
		/// </summary>
		/// <returns>IOperationResult object.</returns>
		/// <param name="localTreatmentUnit">Local module (CPU or RIO adaptator).</param>
		/// <param name="drop">Drop.</param>
		/// <param name="moduleType">MXX module type (DIGITAL_MODULE or ANALOGIC_MODULE).</param>
		public IOperationResult IsNumberOfChannelsForDropTooHigh(IMXXModule localTreatmentUnit, IDrop drop, string moduleType)
		{
			// Any other module type has no channel limit here and always passes.
			if (moduleType != "DIGITAL_MODULE" && moduleType != "ANALOGIC_MODULE")
				return OperationResult.GetGoodOperationResult();

			var opMsg = string.Empty;
			var maxPropertyName = moduleType == "DIGITAL_MODULE" ? "MaxDigitalIO" : "MaxAnalogicIO";
			var createPseudoCra = false;

			// For main area only, and if the local treatment unit does not contain MaxDigitalIO or MaxAnalogicIO properties (means that it's a generic RIO drop adaptor), we generate a pseudo CRA module to get the count
			if (localTreatmentUnit == null)
			{
				var adaptorPackage = drop.RackList[0].AssociatedModulePool.ModulePackageList.FirstOrDefault(mod => mod.Module.Type == "RIO_DROP_ADAPTOR_MODULE");
				localTreatmentUnit = ((adaptorPackage != null) ? (IMXXModule)adaptorPackage.Module : null);// Module type is RIO_ADAPTATOR_MODULE, so use it
				if (localTreatmentUnit == null)
				{
					// When a drop has no adaptor its limit cannot be read. The check then reports
					// a failure with an explanatory message instead of passing silently.
					createPseudoCra = true;
				}
			}

			var nbOfIO = GetNumberOfChannelsForDrop(drop, moduleType);

			// For main area (fractionnary drop may be already in overflow, as the CPU is limiting all the centrale, and not only the first drop)
			if (localTreatmentUnit != null)
			{
				var maxIO = localTreatmentUnit.GetPropertyValue<int>(maxPropertyName);
				// The limit property depends on the type: "MaxDigitalIO" for digital and
				// "MaxAnalogicIO" for analogic. The message says CPU only when the unit's type is
				// CPU_MODULE and CRA otherwise.
				if (nbOfIO > maxIO)
					opMsg = $"In area {drop.AreaName}, the number of {(moduleType == "DIGITAL_MODULE" ? "digital" : "analogic")} channels is too important for the selected {(localTreatmentUnit.Type == "CPU_MODULE" ? "CPU" : "CRA")} (Current {nbOfIO} / Max {maxIO}) !";
			}
			// For remote area (drop are compliant, no need to check)
			if (createPseudoCra)
			{
				// For now, can not check remote area, because the limit property is not on the generic RA Drop (annonced for R6)
				opMsg = $"In area {drop.AreaName}, no CRA associated with one drop. Cannot check {(moduleType == "DIGITAL_MODULE" ? "digital" : "analogic")} channels maximum limits !";
			}

			return !string.IsNullOrEmpty(opMsg) ? OperationResult.GetBadOperationResult(opMsg) : OperationResult.GetGoodOperationResult();
		}

		/// <summary>
		/// GetNumberOfChannelsForDrop.
		/// </summary>
		/// <returns>Int (number of channel).</returns>
		/// <param name="drop">Drop.</param>
		/// <param name="moduleType">MXX module type (DIGITAL_MODULE or ANALOGIC_MODULE).</param>
		public int GetNumberOfChannelsForDrop(IDrop drop, string moduleType)
		{
			// Channels are counted as channels per module times quantity, over every rack of the
			// drop. For example, 2 modules of 16 channels plus 1 of 8 give 40.
			return drop.RackList.Sum(r => r.AssociatedModulePool.ModulePackageList.Sum(m => (m.Module.Type == moduleType) ? (((IMXXModule)m.Module).ChannelNumber * m.Quantity) : 0));
		}

		/// <summary>
		/// GetNumberOfModulesForDrop.
		/// </summary>
		/// <returns>Int (number of channel).</returns>
		/// <param name="drop">Drop.</param>
		/// <param name="moduleType">MXX module type (DIGITAL_MODULE or ANALOGIC_MODULE).</param>
		public int GetNumberOfModulesForDrop(IDrop drop, string moduleType)
		{
			// Counts modules (quantities), not channels, of the given type on all racks of the
			// drop.
			return drop.RackList.Sum(r => r.AssociatedModulePool.ModulePackageList.Sum(m => (m.Module.Type == moduleType) ? m.Quantity : 0));
		}

		/// <summary>
		/// IsNumberOfDigitalChannelsTooHigh.
		/// </summary>
		/// <returns>IOperationResult object.</returns>
		/// <param name="localTreatmentUnit">Local module (CPU or RIO adaptator.</param>
		/// <param name="area">Area.</param>
		public IOperationResult IsNumberOfDigitalChannelsTooHigh(IModule localTreatmentUnit, IArea area)
		{
			// Only local & remote areas contain drops
			if (!(area is ILocalArea || area is IRemoteArea))
				return OperationResult.GetGoodOperationResult();
			IDropArea dropArea = (IDropArea)area;
			var cpu = (IMXXModule)localTreatmentUnit;

			// Only a local area passes its CPU. Remote drops get null, so each drop is checked
			// against its own adaptor. The first failing drop's result is returned, and later
			// drops are not examined.
			var opResult = dropArea.DropList.Select(d => IsNumberOfChannelsForDropTooHigh((area is ILocalArea) ? cpu : null, d, "DIGITAL_MODULE")).Where(result => !result.IsOperationSuccessful).FirstOrDefault();
			return opResult ?? OperationResult.GetGoodOperationResult();
		}

		/// <summary>
		/// IsNumberOfAnalogicChannelsTooHigh.
		/// </summary>
		/// <returns>IOperationResult object.</returns>
		/// <param name="localTreatmentUnit">Local module (CPU or RIO adaptator.</param>
		/// <param name="area">Area.</param>
		public IOperationResult IsNumberOfAnalogicChannelsTooHigh(IModule localTreatmentUnit, IArea area)
		{
			// Only local & remote areas contain drops
			if (!(area is ILocalArea || area is IRemoteArea))
				return OperationResult.GetGoodOperationResult();
			IDropArea dropArea = (IDropArea)area;
			var cpu = (IMXXModule)localTreatmentUnit;

			// Same rule as the digital check: CPU for a local area, per-drop adaptor for a remote
			// area, and the first failure wins.
			var opResult = dropArea.DropList.Select(d => IsNumberOfChannelsForDropTooHigh((area is ILocalArea) ? cpu : null, d, "ANALOGIC_MODULE")).Where(result => !result.IsOperationSuccessful).FirstOrDefault();
			return opResult ?? OperationResult.GetGoodOperationResult();
		}

		/// <summary>
		/// CheckCountExpertModulesByDrop.
		/// </summary>
		/// <returns></returns>
		/// <param name="drop">Drop.</param>
		/// <param name="count">Modules count.</param>
		/// <param name="maxPropertyName">Name of the module property corresponding to the range limitation.</param>
		/// <param name="issue">Issue format message</param>
		/// <param name="cpu">Optional CPU.</param>
		public IOperationResult CheckCountExpertModulesByDrop(IDrop drop, int count, string maxPropertyName, string issue, IMXXModule cpu = null)
		{
			if (cpu == null)
			{
				// Without a CPU, the limit comes from the first CPU or adaptor module on the
				// drop's first rack. If there is none, the drop passes unchecked.
				var cra = drop.RackList[0].AssociatedModulePool.ModulePackageList.FirstOrDefault(m => m.Module.Type == "CPU_MODULE" || m.Module.Type == "RIO_DROP_ADAPTOR_MODULE");
				if (cra == null)
					return OperationResult.GetGoodOperationResult();
				cpu = (IMXXModule)cra.Module;
			}

			var maxProgrammingModule = cpu.GetPropertyValue<int>(maxPropertyName);
			// issue is a format string. {0} receives the drop's area name and {1} receives the
			// limit read from the module.
			return count > maxProgrammingModule
			? OperationResult.GetBadOperationResult(string.Format(issue, drop.AreaName, maxProgrammingModule))
			: OperationResult.GetGoodOperationResult();
		}

		/// <summary>
		/// GetCountExpertModulesByArea.
		/// </summary>
		/// <returns>IOperationResult object.</returns>
		/// <param name="cpu">Cpu (for main area).</param>
		/// <param name="area">Area.</param>
		/// <param name="moduleType">MXX module type (ETHERNET_COMMUNICATION_MODULE, MODBUS_GATEWAY_COMMUNICATION_MODULE, COUNTING_MODULE, MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE, ASI_COMMUNICATION_MODULE, ...).</param>
		/// <param name="maxPropertyName">Name of the module property corresponding to the range limitation.</param>
		/// <param name="issue">Issue format message</param>
		private IOperationResult GetCountExpertModulesByArea(IMXXModule cpu, IDropArea area, string moduleType, string maxPropertyName, string issue)
		{
			var opResult = OperationResult.GetGoodOperationResult();
			var opMsg = string.Empty;

			// count always totals the type's quantity across every drop and rack of the area.
			var count = area.DropList.Sum(d =>
			{
				// For main area, check for fractionnary drop overflow (check mainly if an Ethernet module is present in remaining slots)
				var cra = d.RackList[0].AssociatedModulePool.ModulePackageList.FirstOrDefault(m => m.Module.Type == "RIO_DROP_ADAPTOR_MODULE");
				var dropCount = d.RackList.Sum(r => r.AssociatedModulePool.ModulePackageList.Sum(m =>
				{
					if (m.Module.Type != moduleType)
						return 0;
					return m.Quantity;
				}));
				// Dynamic check of the module quantity authorized
				if (cpu == null && cra != null)
				{
					var opResCheck = CheckCountExpertModulesByDrop(d, dropCount, maxPropertyName, issue, (IMXXModule)cra.Module);
					if (!opResCheck.IsOperationSuccessful)
						opResult = opResCheck;
				}
				return dropCount;
			});

			// With a CPU, the area-wide total is checked once against the CPU's limit, and the
			// first drop supplies the area name for the message.
			return (cpu == null) ? opResult : CheckCountExpertModulesByDrop(area.DropList[0], count, maxPropertyName, issue, cpu);
		}

		/// <summary>
		/// IsNumberOfExpertModulesTooHigh.
		/// </summary>
		/// <returns>IOperationResult object.</returns>
		/// <param name="localTreatmentUnit">Local module (CPU or RIO adaptator.</param>
		/// <param name="area">Area.</param>
		public IOperationResult IsNumberOfExpertModulesTooHigh(IModule localTreatmentUnit, IArea area)
		{
			if (!(area is ILocalArea || area is IRemoteArea))
				return OperationResult.GetGoodOperationResult();
			var dropArea = (IDropArea)area;
			var cpu = (IMXXModule)localTreatmentUnit;
			IOperationResult opResult = null;

			// Check Ethernet limits
			opResult = GetCountExpertModulesByArea(cpu, dropArea, "ETHERNET_COMMUNICATION_MODULE", "MaxEthernetModules", "In area {0}, the number of Ethernet modules (BMX NOC/NOE) is too important for the selected CPU (Max {1})! ");
			if (!opResult.IsOperationSuccessful)
				return opResult;
			// Check MODBUS/JBUS serial link communication limits
			opResult = GetCountExpertModulesByArea(cpu, dropArea, "MODBUS_GATEWAY_COMMUNICATION_MODULE", "MaxSerialModules", "In area {0}, the number of serial modules (BMX NOM) too important for the selected CPU (Max {1}) !");
			if (!opResult.IsOperationSuccessful)
				return opResult;
			// Check special purpose modules limits
			opResult = GetCountExpertModulesByArea(cpu, dropArea, "COUNTING_MODULE", "MaxCountingModules", "In area {0}, the number of counting modules (BMX EHC) too important for the selected CPU (Max {1}) !");
			if (!opResult.IsOperationSuccessful)
				return opResult;
			opResult = GetCountExpertModulesByArea(cpu, dropArea, "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE", "MaxRTUModules", "In area {0}, the number of RTU modules (BMX NOR) too important for the selected CPU (Max {1}) !");
			if (!opResult.IsOperationSuccessful)
				return opResult;
			opResult = GetCountExpertModulesByArea(cpu, dropArea, "ASI_COMMUNICATION_MODULE", "MaxInRackASIModules", "In area {0}, the number of ASI modules too important for the selected CPU / CRA (Max {1}) !");
			if (!opResult.IsOperationSuccessful)
				return opResult;
			// CANOPEN_COMMUNICATION_MODULE is checked against "MaxWeightingModules", and the
			// message refers to weighting modules.
			opResult = GetCountExpertModulesByArea(cpu, dropArea, "CANOPEN_COMMUNICATION_MODULE", "MaxWeightingModules", "In area {0}, the number of weighting modules is too important for the selected CPU / CRA (Max {1}) !");

			if (!opResult.IsOperationSuccessful)
				return opResult;

			return OperationResult.GetGoodOperationResult();
		}

		/// <summary>
		/// Raise module not generated warning message.
		/// </summary>
		/// <param name="area"></param>
		/// <param name="module"></param>
		public void RaiseModuleNotGenerated(IArea area, IModulePackage module)
		{
			var warningMsg = string.Format("In area {0}, the module {1} could not be generated (Missing module count = {2}). Consider changing Ethernet module number or rack size or spare slot number.", area.Name, module.Reference, module.Quantity);
			// Unlike the other warnings, this one is raised through an operation result rather
			// than written to the logger.
			OperationResult.GetBadOperationResult(warningMsg).Raise();
		}

		/// <summary>
		/// Raise spare slot number is too high.
		/// </summary>
		/// <param name="area"></param>
		/// <param name="spareSlotCount"></param>
		/// <param name="maxSpareSlotCount"></param>
		public void RaiseSpareSlotTooHigh(IArea area, int spareSlotCount, int maxSpareSlotCount)
		{
			// The spare slot quantity is only reported here. This method does not change it.
			var warningMsg = string.Format("In area {0}, the required spare slot quantity per rack ({1}) is greater than the maximum allowed value ({2}). Ignoring.", area.Name, spareSlotCount, maxSpareSlotCount);
			ApplicationContext.Logger.Warning(warningMsg, true);
		}

		/// <summary>
		/// Raise power supply unit not powerful enough warning message.
		/// </summary>
		/// <param name="area"></param>
		/// <param name="module"></param>
		public void RaisePowerSupplyTooWeak(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false)
		{
			var warningMsg = string.Format("In area {0}, the power supply {1} is too weak.", area.Name, module.Reference);
			// The replacement is mentioned only when a replacing module is given and replaced is
			// true. A given module that was not applied is not reported.
			if (replacingModule != null && replaced)
			{
				warningMsg = $"{warningMsg} Replaced with {replacingModule.Reference}.";
			}
			ApplicationContext.Logger.Warning(warningMsg, true);
		}

		/// <summary>
		/// Raise no power supply not powerful enough warning message.
		/// </summary>
		/// <param name="area"></param>
		/// <param name="module"></param>
		/// <param name="percentageOn3_3V"></param>
		/// <param name="percentageOn24V"></param>
		public void RaiseNoPowerSupplyIsPowerfullEnough(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V)
		{
			var warningMsg = string.Format("In area {0}, the power supply {1} is not powerful enough (3.3V: {2}% - 24VR {3}%). Consider using an external power supply.", area.Name, module.Reference, percentageOn3_3V, percentageOn24V);
			ApplicationContext.Logger.Warning(warningMsg, true);
		}

		/// <summary>
		/// Raise power supply may not be powerful enough in case of future extensions warning message.
		/// </summary>
		/// <param name="area"></param>
		/// <param name="module"></param>
		/// <param name="percentageOn3_3V"></param>
		/// <param name="percentageOn24V"></param>
		public void RaisePowerSupplyMayBeTooWeak(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V)
		{
			var warningMsg = string.Format("In area {0}, the power supply {1} may not be powerful enough in case of future extensions (3.3V: {2}% - 24VR {3}%).", area.Name, module.Reference, percentageOn3_3V, percentageOn24V);
			ApplicationContext.Logger.Warning(warningMsg, true);
		}

		/// <summary>
		/// Raise cpu not powerful enough warning message.
		/// </summary>
		/// <param name="area"></param>
		/// <param name="module"></param>
		/// <param name="replacingModule"></param>
		/// <param name="replaced"></param>
		public void RaisePerformanceCraUpgrade(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false)
		{
			var warningMsg = string.Format("In area {0}, the CRA {1} is not powerful enough.", area.Name, module.Reference);
			if (replacingModule != null && replaced)
			{
				warningMsg = $"{warningMsg} Replaced with {replacingModule.Reference}.";
			}
			// This warning uses false as the second logger argument, where the other warnings in
			// this class pass true.
			ApplicationContext.Logger.Warning(warningMsg, false);
		}

		/// <summary>
		/// Raise rack don't support Ethernet warning message.
		/// </summary>
		/// <param name="area"></param>
		/// <param name="rack"></param>
		/// <param name="replacingRack"></param>
		/// <param name="replaced"></param>
		public void RaiseEthernetRackUpgrade(IArea area, IRack rack, IRack replacingRack = null, bool replaced = false)
		{
			var warningMsg = string.Format("In area {0}, the rack {1} does not support Ethernet.", area.Name, rack.Reference);
			// As with the power supply warning, the replacement rack is named only when it is
			// given and replaced is true.
			if (replacingRack != null && replaced)
			{
				warningMsg = $"{warningMsg} Replaced with {replacingRack.Reference}.";
			}
			ApplicationContext.Logger.Warning(warningMsg, true);
		}

		/// <summary>
		/// Statistics.
		/// </summary>
		public IConfigurationStatistics Statistics { get; set; }

		#endregion
	}
}
