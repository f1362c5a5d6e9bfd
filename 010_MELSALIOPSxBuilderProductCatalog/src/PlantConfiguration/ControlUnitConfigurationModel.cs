/*
 * Acts as the XML root of an auto-configuration, holding the areas of one control unit plus fields
 * shared between them. Areas enter through AddArea, which enforces per-definition count limits,
 * makes AreaName unique, points the area back at this unit and routes its field changes into
 * OnFieldChanged. A change to a field named "CPU" makes every area recompute its visibility and
 * raises UpdateDelegate for each area; the change is then forwarded to FieldChangedDelegate. CPU
 * and CPUReference read and write the product selected in the local area's "CpuSelection"
 * category. On load, SerializableAreas adds the areas in three passes so that dependent fields are
 * updated only once all areas are present.
 */
using MELSALIO.Common.ProductCatalog.Catalog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Serialization;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    [XmlRoot(ElementName = "AutoConfiguration")]
    public class ControlUnitConfigurationModel : DataModelBaseWithDynamicPropertyList, IControlUnitConfiguration
    {
        private MELSALIO.PSxBuilder.Interface.Product.IProfile _configurationProfile;

        [XmlIgnore]
        public MELSALIO.PSxBuilder.Interface.Product.IProfile ConfigurationProfile
            { get
                {
                    // Lazily loads the system default grid profile on first read and throws
                    // InvalidOperationException if it cannot be found.
                    if (_configurationProfile == null)
                    {
                        _configurationProfile = ProfileManager.Instance.GetProfile(Constants.AutoConfiguration_DEFAULT_GRID_PROFILE, profileLocation: MELSALIO.PSxBuilder.Interface.Manager.Enum.ProfileLocationEnum.System);
                        if (_configurationProfile == null)
                        {
                            throw new InvalidOperationException("Can't load the default grid profile");
                        }
                    }

                    return _configurationProfile;
                }
                set
                {
                    _configurationProfile = value;
                }
            }

        /// <summary>
        /// Called externally to get the grid profile name and serialize it.
        /// </summary>
        [XmlElement]
        public string ConfigurationProfileName
        {
            // Returns null until a profile is loaded or assigned. The empty setter discards the
            // name read from XML, so a loaded unit still falls back to the default profile.
            get { return _configurationProfile == null ? null : _configurationProfile.Name; }
            set { }
        }

        public bool RequiresGeneration { get; set; }
        /// <summary>
        /// For serialization purposes only
        /// </summary>
        private ControlUnitConfigurationModel()
        {
            // Binding the handler here means deserialized instances also route area field changes.
            _internalFieldChangedDelegate = OnFieldChanged;
        }

        public ControlUnitConfigurationModel(bool initialize = false)
            : this()
        {
            // With initialize false, the unit starts with no areas.
            if (!initialize)
                return;

            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

            IAreaConfiguration localAreaConfigurationModel;
            localAreaConfigurationModel = catalog.CreateArea("Local", this);

            // If the Local area is rejected, AddArea logs the rejection and the constructor
            // returns with an empty unit.
            if (!AddArea(localAreaConfigurationModel))
            {
                return;
            }

            // Runs the CPU handler once so every area's visibility reflects the initial CPU. At
            // this point both UpdateDelegate and FieldChangedDelegate are still unset, so only the
            // visibility updates take effect.
            OnFieldChanged(localAreaConfigurationModel.GetCategory("CpuSelection").GetField("CPU"));
        }

        /// <summary>
        /// Notify the area that a change has been made in the control unit configuration.
        /// The area will then check if some dependent fields have to be updated. 
        /// </summary>
        private void OnFieldChanged(IFieldConfigurationModel field)
        {
            // Only the association's field name is compared, so a field called "CPU" in any
            // category triggers the refresh.
            if (field.Association.Field == "CPU")
            {
                foreach (var area in _areas)
                {
                    area.UpdateVisibility();

                    if (UpdateDelegate != null)
                    {
                        UpdateDelegate(area);
                    }
                }
            }

            if (FieldChangedDelegate != null)
                FieldChangedDelegate(field);
        }

        /// <summary>
        /// Determine if a new area can be added into this control unit.
        /// <param name="areaMetaModel">The area to check if we can add it.</param>
        /// <returns>True if we can, false otherwise.</returns>
        /// </summary>
        public bool CanAddArea(IAreaDefinition areaMetaModel)
        {
            // Counts existing areas with the same Name. For example, with MaximumCount 2 and two
            // "Remote" areas already present, the count is 2, which is not below 2, so the method
            // returns false.
            int areaSiblingCount = _areas.Count(item => item.Name == areaMetaModel.Name);
            if (areaSiblingCount < areaMetaModel.MaximumCount)
            {
                if (areaMetaModel.Name == "Remote")
                {
                    // SingleOrDefault throws if more than one local area exists. The case of no
                    // local area is thrown explicitly below.
                    LocalAreaConfigurationModel localArea = _areas.OfType<LocalAreaConfigurationModel>().SingleOrDefault();
                    if (localArea == null)
                    {
                        throw new InvalidOperationException("No local area in this control unit");
                    }

                    // A remote area must both stay under its count limit and be allowed by the
                    // local area.
                    return localArea.CanCreateRemoteArea;
                }

                else
                {
                    return true;
                }
            }

            return false;
        }

        public bool CanRemoveArea(IAreaDefinition areaMetaModel)
        {
            int areaSiblingCount = _areas.Count(item => item.Name == areaMetaModel.Name);
            // The comparison is strict: with MinimumCount 1 and exactly one area of that name, 1
            // is not greater than 1, so removal is refused.
            return areaSiblingCount > areaMetaModel.MinimumCount;
        }

        /// <param name="updateFieldDependencies">True to update the dependent fields of this area, false otherwise. </param>
        public bool AddArea(IAreaConfiguration area, bool updateFieldDependencies = true)
        {
            if (!CanAddArea(area))
            {
                ApplicationContext.Logger.Error(String.Format("An area of type [{0}] has been rejected by this control unit", area.Name));
                return false;
            }

            // The suffix is always appended to the original name. If "Remote" is taken, the area
            // becomes "Remote 2"; if that is also taken, it becomes "Remote 3", not "Remote 2 3".
            string originalAreaName = area.AreaName;
            int i = 2;
            while (_areas.Any(a => a.AreaName == area.AreaName))
            {
                area.AreaName = String.Format("{0} {1}", originalAreaName, i++);
            }

            area.ControlUnit = this;
            area.FieldChangedDelegate = _internalFieldChangedDelegate;
            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

            if (updateFieldDependencies)
            {
                // Dependencies are updated before the area joins _areas, so this update sees the
                // unit without the new area.
                catalog.UpdateAreaDependentFields(area, this);
            }

            _areas.Add(area);

            return true;
        }

        public void RemoveArea(IAreaConfiguration area)
        {
            // Does not check MinimumCount; CanRemoveArea is the separate check for that.
            if (!_areas.Remove(area))
            {
                throw new ArgumentException("The specified area was not found in this control unit.", "area");
            }
        }

        private MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field.IProductPackageSelectionField _cpuField;

        public void AddSharedField(IFieldConfigurationModel fieldModel)
        {
            // A second field with an already registered association is ignored, so the first
            // registration wins.
            if (_sharedFields.Any(f => f.Association == fieldModel.Association))
            {
                return;
            }

            _sharedFields.Add(fieldModel);
        }

        public IAreaConfiguration GetLocalArea()
        {
            // Single throws InvalidOperationException unless exactly one local area exists.
            return _areas.Single(a => a is ILocalAreaConfiguration);
        }

        public IEnumerable<IAreaConfiguration> GetRemoteAreas()
        {
            return _areas.FindAll(a => a is IRemoteAreaConfiguration);
        }

        [XmlIgnore]
        private MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field.IProductPackageSelectionField CPUField
        {
            get
            {
                // The field is cached on first use and never cleared, so replacing the local area
                // later does not refresh it.
                if (_cpuField == null)
                {
                    _cpuField = (MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field.IProductPackageSelectionField)GetLocalArea().GetCategory("CpuSelection").GetField("CPU");
                }

                return _cpuField;
            }
        }


        [XmlIgnore]
        public IMXXModule CPU
        {
            get
            {
                // The cast throws if the selected product is not an IMXXModule. A null selection
                // passes through as null.
                return (IMXXModule)CPUField.SelectedProduct;
            }

            set
            {
                CPUField.SelectedProduct = value;
            }
        }

        [XmlIgnore]
        public string CPUReference
        {
            get
            {
                // Throws a NullReferenceException when no CPU is selected.
                return CPU.Reference;
            }

            set
            {
                var catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
                
                // Resolves the product by its reference through the catalog and stores it via the
                // CPU setter.
                CPU = catalog.GetProductFromReference<IMXXModule>(value);
            }
        }

        private bool _isDirty;

        /// <summary>
        ///     <c>True</c> when this control unit needs to be saved, <c>False</c> otherwise.
        /// </summary>
        [XmlIgnore]
        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }

            set
            {
                _isDirty = value;

                // Clearing the dirty flag also clears the error flag, while setting it to true
                // leaves IsErroneous unchanged.
                if (!_isDirty)
                {
                    _isErroneous = false;
                }
            }
        }

        private bool _isErroneous;

        /// <summary>
        ///     <c>True</c> when this control unit has an error that impede any save operation,
        ///     <c>False</c> otherwise.
        /// </summary>
        [XmlIgnore]
        public bool IsErroneous
        {
            get
            {
                return _isErroneous;
            }

            set
            {
                _isErroneous = value;
            }
        }

        private List<IFieldConfigurationModel> _sharedFields = new List<IFieldConfigurationModel>();

        [XmlIgnore]
        public IEnumerable<IFieldConfigurationModel> SharedFields
        {
            get
            {
                return _sharedFields;
            }
        }

        [XmlIgnore]
        public MELSALIO.PSxBuilder.Interface.Catalog.AreaDelegate UpdateDelegate
        {
            get;
            set;
        }

        [XmlIgnore]
        public FieldDelegate FieldChangedDelegate
        {
            get;
            set;
        }

        private FieldDelegate _internalFieldChangedDelegate;

        private List<IAreaConfiguration> _areas = new List<IAreaConfiguration>();


        [XmlElement(typeof(RemoteAreaConfigurationModel))]
        [XmlElement(typeof(DistributedAreaConfigurationModel))]
        [XmlElement(typeof(LocalAreaConfigurationModel))]
        public object[] SerializableAreas
        {
            get
            {
                // Only visible areas are written, so hidden areas are absent after a reload.
                return _areas.Where(item => item.IsVisible).ToArray();
            }

            set
            {
                if (value == null)
                {
                    return;
                }

                PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
                List<IAreaConfiguration> viewModels = value.Cast<IAreaConfiguration>().ToList();

                //Add the area to the controlunit, but do not update the fields.
                //We must postpone the field update to properly fill the fields dependencies, in particular the local area in case of 1 local + 2 remote areas.
                foreach (var area in viewModels)
                {
                    // Turns off change propagation while each area is trimmed, filled from the
                    // full association list and added without a dependency update.
                    area.PropagateFieldChanges = false;
                    area.RemoveEmptyAssociation();
                    catalog.FillAreaFromFullFieldAssociationList(area, this);
                    AddArea(area, updateFieldDependencies: false);
                }

                //Now enable back the change propagation for each area
                foreach (var area in viewModels)
                {
                    // Propagation is re-enabled for every area before the dependency pass, so
                    // updates made during that pass propagate.
                    area.PropagateFieldChanges = true;
                }

                //Now perform the dependencies update
                foreach (var area in viewModels)
                {
                    // Dependencies are updated only once every area is present, so an area's
                    // fields can account for its siblings; visibility is recomputed afterwards.
                    catalog.UpdateAreaDependentFields(area, this, true);
                    area.UpdateVisibility();
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<IAreaConfiguration> Areas
        {
            get
            {
                return _areas;
            }
        }

        /// <summary>
        /// These statics are shared by every instance and record the element currently being read
        /// during deserialization; CategoryGroupConfigurationModel's Name setter assigns
        /// CurrentGroup.
        /// </summary>
        internal static string CurrentArea;

        internal static string CurrentGroup;

        internal static string CurrentCategory;

        internal static string CurrentField;

        /// <summary>
        /// Clears all four static markers so that values from one load do not carry into the next.
        /// </summary>
        public static void ResetSerializationState()
        {
            CurrentArea = null;
            CurrentGroup = null;
            CurrentCategory = null;
            CurrentField = null;
        }
    }
}
