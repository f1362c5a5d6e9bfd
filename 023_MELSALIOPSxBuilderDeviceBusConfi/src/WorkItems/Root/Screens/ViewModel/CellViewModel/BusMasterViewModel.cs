/*
 * Presents one bus master entry of a device bus to a WPF view, wrapping an IConfNetworkBusMaster
 * model under a DeviceBusViewModel parent. The master is chosen either from the configuration's
 * master-to-bus dictionary, filtered by bus type and area, or, when the area is "Gateway", from
 * the catalog gateway list; in that case a fresh gateway model is attached and tied to an Ethernet
 * bus by name. Changing the master frees the old dictionary entry, claims the new one and pushes
 * the result to the configuration. Validate and the IDataErrorInfo indexer report the same
 * conditions, as a whole-object check and as per-property messages.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Validation;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Plant.Validation;
using MELSALIO.PSxBuilder.ProductCatalog;


namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel.CellViewModel
{
    /// <summary>
    /// Every derived list here depends on Parent.Model's bus type and on the parent's
    /// Configuration, so the parent must be attached before any property is read.
    /// </summary>
    public class BusMasterViewModel : ChildViewModel<IConfNetworkBusMaster, DeviceBusViewModel>, IDataErrorInfo
    {
        /// <summary>
        /// Area picked by the user; while null, the LocatedArea getter fills it from the model's
        /// AreaName on first read.
        /// </summary>
        private string _locatedArea;
        /// <summary>
        /// Cache filled by UpdateModulesList; stays null until ModulesList is first read or a
        /// rebuild runs.
        /// </summary>
        private List<IConfNetworkBusMaster> _modulesList;
        /// <summary>
        /// Shared by all instances and used only for debug traces.
        /// </summary>
        private static ILogger logger = ApplicationContext.Logger;

        public BusMasterViewModel(DeviceBusViewModel parent, IConfNetworkBusMaster model)
        {
            AttachParent(parent);

            // A null model is replaced by an empty Conf_NetworkBusMaster, so Model is non-null
            // once construction finishes.
            if (model != null)
                AttachModel(model);
            else
                AttachModel(new Conf_NetworkBusMaster());
        }

        /// <summary>
        /// The Ethernet bus this gateway routes through, found by matching BusName against the
        /// grandparent's Ethernet bus list; null for non-gateway masters or when no bus has that
        /// name.
        /// </summary>
        public DeviceBusViewModel LocalBusMaster
        {
            get
            {
                if (!(Model is Conf_NetworkGatewayBusMaster)) return null;
                return
                    Parent.Parent.BusesEthernet.FirstOrDefault(
                        b => b.Name == BusName);
            }
            set
            {
                if (value == null) return;
                // Only the name is stored, through the BusName setter, so the link is resolved
                // again by name on each read.
                BusName = value.Name;
                RaisePropertyChanged("LocalBusMaster");
            }
        }

        public string BusName
        {
            get
            {
                if (!(Model is Conf_NetworkGatewayBusMaster))
                {
                    logger.Debug(
                        "BusMasterViewModel.BusName.get: DataModel is not a gateway.");
                    return "";
                }
                return (Model as Conf_NetworkGatewayBusMaster).BusName;
            }

            // The model is not written here; the configuration is asked to associate the name with
            // the parent bus, and the getter then reads whatever that call stored on the gateway
            // model.
            set
            {
                Configuration.UpdateAssociatedBusMasterToGateway(Parent.Model,value);
                RaisePropertyChanged("BusName");
            }
        }


        private bool IsGateway()
        {
            return Model is Conf_NetworkGatewayBusMaster;
        }

        /// <summary>
        /// IsGatewayVisible and IsGatewayHide are complementary, except that both return Collapsed
        /// while Model is null.
        /// </summary>
        public Visibility IsGatewayVisible
        {
            get
            {
                if (Model == null)
                {
                    logger.Debug(
                        "BusMasterViewModel.IsGateway.get: DataModel is null.");
                    return Visibility.Collapsed;
                }
                if (!IsGateway())
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public Visibility IsGatewayHide
        {
            get
            {
                if (Model == null)
                {
                    logger.Debug(
                        "BusMasterViewModel.IsNotGateway.get: DataModel is null.");
                    return Visibility.Collapsed;
                }
                if (IsGateway())
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Display names of catalog gateways whose BusType matches this bus; it serves both as the
        /// choice list and as the whitelist in the CommunicationMasterRef setter.
        /// </summary>
        public List<string> ModulesGatewayRefList
        {
            get
            {
                return
                    BusConfigurationModel.ModulesGatewayList.Where(g => g.BusType == Type)
                        .Select(m => m.DisplayModuleName)
                        .ToList();
            }
        }

        public string CommunicationMasterRef
        {
            get
            {
                if (CommunicationMaster == null || !IsGateway())
                    return "";

                return CommunicationMaster.DisplayModuleName;
            }
            set
            {
                // Null, names not offered for this bus type, and the current name are ignored;
                // otherwise the first catalog gateway with that display name goes to
                // CommunicationMaster, which builds a new gateway model from it.
                if (value == null || !ModulesGatewayRefList.Contains(value) || value == CommunicationMaster.DisplayModuleName) return;
                CommunicationMaster =
                    BusConfigurationModel.ModulesGatewayList.FirstOrDefault(
                        m => m.DisplayModuleName == value);
            }
        }

        public IConfigurationBuilder Configuration
        {
            get { return Parent.Configuration; }
        }

        public BusTypeEnum Type
        {
            // Bus type of the parent bus; all master and area filtering is keyed on it.
            get { return Parent.Model.EnumType; }
        }

        public List<IConfNetworkBusMaster> ModulesList
        {
            get
            {
                if (_modulesList == null)
                    UpdateModulesList();
                return _modulesList;
            }
        }

        /// <summary>
        /// A master is available when it maps to null (free) or to this bus, and its BusType
        /// matches. Example: entries A to null, B to this bus and C to another bus, all of this
        /// type, give A and B; with LocatedArea "North" only those whose AreaName is "North"
        /// remain.
        /// </summary>
        public void UpdateModulesList()
        {
            var availableMasters = Configuration.DictionnaryBusMasterBus.Where(kvp => (kvp.Value == null || kvp.Value == Parent.Model) && kvp.Key.BusType == Type);
            if (availableMasters == null)
            {
                logger.Debug(
                    "BusMasterViewModel.ModulesList.get: Cant find any available module in any area, for that type of network.");

                _modulesList = new List<IConfNetworkBusMaster>();
                RaisePropertyChanged("ModulesList");
                return;
            }

            // With no area at all, masters from every area are offered.
            if (LocatedArea != null)
                availableMasters = availableMasters.Where(kvp => kvp.Key.AreaName == LocatedArea);

            if (availableMasters == null)
            {
                logger.Debug(
                    "BusMasterViewModel.AreaList.get: Cant find any available module in " + LocatedArea + " area, for that type of network.");

                _modulesList = new List<IConfNetworkBusMaster>();
                RaisePropertyChanged("ModulesList");
                return;
            }

            _modulesList =
                availableMasters.Select(kvp => kvp.Key).ToList();

            RaisePropertyChanged("ModulesList");
        }

        /// <summary>
        /// The chosen master is the model itself, so setting it swaps the attached model.
        /// </summary>
        public IConfNetworkBusMaster CommunicationMaster
        {
            get { return Model; }
            set
            {
                // Null, the same model, or a gateway with the current module reference counts as
                // no change, but visibility is still re-raised so the view re-reads it.
                if (value == null || value == Model || (value is Conf_NetworkGatewayBusMaster && value.ModuleReference == Model.ModuleReference))
                {
                    RaisePropertyChanged("IsGatewayVisible");
                    RaisePropertyChanged("IsGatewayHide");
                    return;
                }

                // The outgoing non-gateway master is marked free so it shows as available to other
                // buses; gateway models are skipped.
                if (!(Model is Conf_NetworkGatewayBusMaster) && Configuration.DictionnaryBusMasterBus.ContainsKey(Model))
                    Configuration.DictionnaryBusMasterBus[Model] = null;

                if (!(value is Conf_NetworkGatewayBusMaster))
                {
                    AttachModel(value);
                }
                else
                {
                    // A gateway is copied into a new instance carrying only area and module
                    // reference, so the catalog entry itself is never attached as the model.
                    AttachModel(new Conf_NetworkGatewayBusMaster(false) {AreaName = value.AreaName, ModuleReference = value.ModuleReference});
                }

                // The incoming master is claimed for this bus, removing it from other buses' lists
                // once those are rebuilt.
                if (!(Model is Conf_NetworkGatewayBusMaster) && Configuration.DictionnaryBusMasterBus.ContainsKey(Model))
                    Configuration.DictionnaryBusMasterBus[Model] = Parent.Model;


                // Runs after the dictionary update so the configuration sees the new ownership.
                Configuration.UpdateBusMaster(Parent.Model, Model);

                RaisePropertyChanged("CommunicationMaster");
                RaisePropertyChanged("IsGatewayVisible");
                RaisePropertyChanged("IsGatewayHide");
                RaisePropertyChanged("CommunicationMasterRef");

                if (Model is Conf_NetworkGatewayBusMaster)
                {
                    // A new gateway defaults to the first Ethernet bus; when there is none,
                    // LocalBusMaster receives null and ignores it.
                    LocalBusMaster = Parent.Parent.BusesEthernet.FirstOrDefault();
                }
            }
        }


        public string LocatedArea
        {
            get
            {
                if (_locatedArea == null)
                    _locatedArea = Model.AreaName;
                return _locatedArea;
            }
            set
            {
                _locatedArea = value;
                RaisePropertyChanged("LocatedArea");
                // "Gateway" is the pseudo-area that AreaList adds. A real area rebuilds the list
                // and selects its first master; an empty list yields null, which
                // CommunicationMaster ignores. "Gateway" selects the first catalog gateway name,
                // and First throws if none exists for this bus type.
                if (_locatedArea != "Gateway")
                {
                    UpdateModulesList();
                    CommunicationMaster = _modulesList.FirstOrDefault();
                }

                else
                    CommunicationMasterRef = ModulesGatewayRefList.First();
            }
        }

        /// <summary>
        /// Distinct areas of the available masters plus "Gateway" for every bus type but
        /// Uni_Telway. Example: available masters in areas A, A and B on an Ethernet bus give A, B,
        /// Gateway.
        /// </summary>
        public List<string> AreaList
        {
            get
            {
                var list= Configuration.DictionnaryBusMasterBus.Where(kvp => (kvp.Value == null || kvp.Value == Parent.Model) && kvp.Key.BusType == Type);
                if (list == null)
                {
                    logger.Debug(
                        "BusMasterViewModel.AreaList.get: Cant find any available module in any area, for that type of network.");

                    return new List<string>();
                }
                    

                var areaList =
                    list.Select(kvp => kvp.Key.AreaName).Distinct().ToList();
                if (Type != BusTypeEnum.Uni_Telway)
                    areaList.Add("Gateway");
                return areaList;
            }
        }

        /// <summary>
        /// Rebuilds after the base update so the list reflects the current dictionary.
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();
            UpdateModulesList();
        }

        /// <summary>
        /// Every failing check adds its message and sets Result to false, so all problems are
        /// reported together rather than only the first.
        /// </summary>
        public IBusValidationError Validate()
        {
            IBusValidationError validationError = new BusValidationError();

            if (AreaList == null || !AreaList.Any())
            {
                validationError.Result = false;
                validationError.AddError("No bus master module is available.");
            }

            // This reads the list as last built (built on first read, as for a bus just loaded); it is not rebuilt
            // here.
            if (ModulesList.Count() < 1)
            {
                validationError.Result = false;
                validationError.AddError(string.Format("No bus master module is available in {0} area.", LocatedArea));
            }
            if (CommunicationMaster == null || !ModulesList.Contains(CommunicationMaster))
            {
                validationError.Result = false;
                validationError.AddError("Bus master is not set. Please assign one or add a communication module.");
            }
            if (string.IsNullOrEmpty(LocatedArea))
            {
                validationError.Result = false;
                validationError.AddError("No area defined");
            }

            // Only gateway masters must name an Ethernet bus that exists in the grandparent's
            // list.
            var module = CommunicationMaster as Conf_NetworkGatewayBusMaster;
            if (module != null)
            {
                if (string.IsNullOrEmpty(BusName) || !Parent.Parent.BusesEthernet.Contains(LocalBusMaster))
                {
                    validationError.Result = false;
                    validationError.AddError(string.Format("Can't find {0} in network bus list.", BusName));
                }
            }
            return validationError;
        }

        #region IDataError Member

        /// <summary>
        /// WPF calls this per bound property, and an empty string means valid. A valid
        /// CommunicationMaster or LocalBusMaster also revalidates the parent's device profile list,
        /// passing false.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                IBusValidationError validationError = new BusValidationError();
                switch (propertyName)
                {
                    case "CommunicationMaster":
                        if (CommunicationMaster != null)
                        {
                            // Accepted either as an available dictionary master or by its display
                            // name being among the catalog gateways for this bus type.
                            if (ModulesList.Contains(CommunicationMaster) || ModulesGatewayRefList.Contains(CommunicationMaster.DisplayModuleName))
                            {
                                if (Parent.DeviceProfilList != null)
                                     Parent.DeviceProfilList.Validate(false);
                                return string.Empty;
                            }
                        }
                        return "Bus master is not set. Please assign one or add a communication module.";
                    case "LocatedArea":
                        if (!string.IsNullOrEmpty(LocatedArea) || AreaList.Contains(LocatedArea))
                            return string.Empty;
                        return "No area defined";
                    case "LocalBusMaster":
                        if (CommunicationMaster != null && CommunicationMaster is Conf_NetworkGatewayBusMaster)
                        {
                            if (LocalBusMaster != null && Parent.Parent.BusesEthernet.Contains(LocalBusMaster))
                            {
                                if (Parent.DeviceProfilList != null)
                                     Parent.DeviceProfilList.Validate(false);
                                return string.Empty;
                            }
                            return string.Format("Can't find {0} in network bus list.", BusName);
                        }

                        // A non-gateway master has no local bus to check.
                        return string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }

        public string Error
        {
            // "Value" matches no case, so this falls to the default branch and the object-level
            // error is always empty.
            get { return this["Value"]; }
        }

        #endregion
    }
}
