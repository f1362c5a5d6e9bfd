namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;
    using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Area;
    using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field;
    using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
    using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager.Enum;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
    using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
    using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
    using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

    /// <summary>
    /// Data model for a control unit
    /// </summary>
    /// <seealso cref="MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model.DataModelBaseWithDynamicPropertyList" />
    /// <seealso cref="MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.IControlUnitConfiguration" />
    [XmlRoot("AutoConfiguration")]
    public class ControlUnitConfigurationModel : DataModelBaseWithDynamicPropertyList, IControlUnitConfiguration
    {
        /// <summary>
        /// The CPU field
        /// </summary>
        private IProductPackageSelectionField _cpuField;

        /// <summary>
        /// The internal field changed delegate
        /// </summary>
        private FieldDelegate _internalFieldChangedDelegate;

        /// <summary>
        /// The configuration profile
        /// </summary>
        private IProfile _configurationProfile;

        /// <summary>
        /// The dirty flag
        /// </summary>
        private bool _isDirty = false;

        /// <summary>
        /// The erroneous flag
        /// </summary>
        private bool _isErroneous = false;

        /// <summary>
        /// The areas
        /// </summary>
        private List<IAreaConfiguration> _areas = new List<IAreaConfiguration>();

        #region Constructor and delegates

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlUnitConfigurationModel" /> class.
        /// </summary>
        private ControlUnitConfigurationModel()
        {
            this._internalFieldChangedDelegate = new FieldDelegate(this.OnFieldChanged);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlUnitConfigurationModel" /> class.
        /// </summary>
        /// <param name="initialize">if set to <c>true</c> [initialize].</param>
        public ControlUnitConfigurationModel(bool initialize = false)
            : this()
        {
            // The parameterless path gives an empty unit, as XmlSerializer needs, and
            // SerializableAreas fills it later. Only initialize=true creates the local area.
            if (!initialize)
            {
                return;
            }

            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            IAreaConfiguration localArea = catalog.CreateArea("Local", this);

            if (!this.AddArea(localArea))
            {
                return; // log already made by the method
            }

            // Raises the CPU change once, so all areas update their visibility for the initial CPU
            // selection and any subscribers are notified.
            this.OnFieldChanged(localArea.GetCategory("CpuSelection").GetField("CPU"));
        }
        #endregion

        #region Data

        /// <summary>
        /// Gets or sets the configuration profile.
        /// </summary>
        /// <value>The configuration profile.</value>
        /// <exception cref="System.InvalidOperationException">Can't load the default grid profile
        /// or
        /// Can't load the default grid profile</exception>
        [XmlIgnore]
        public IProfile ConfigurationProfile
        {
            get
            {
                if (this._configurationProfile == null)
                {
                    // Loaded lazily from the default grid profile the first time it is read. A
                    // failed load throws on every read until a profile is set.
                    this._configurationProfile = ProfileManager.Instance.GetProfile(Constants.AutoConfiguration_DEFAULT_GRID_PROFILE, "", false, ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);
                    if (this._configurationProfile == null)
                    {
                        throw new System.InvalidOperationException("Can't load the default grid profile");
                    }
                }

                return this._configurationProfile;
            }
            set
            {
                this._configurationProfile = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the configuration profile. Only used for serialization
        /// </summary>
        /// <value>The name of the configuration profile.</value>
        [XmlElement]
        public string ConfigurationProfileName
        {
            get
            {
                // Reads the backing field rather than the property, so serializing does not
                // trigger loading the default profile. The result is null when no profile was set
                // or read.
                if (this._configurationProfile == null)
                {
                    return null;
                }

                return this._configurationProfile.Name;
            }

            // The setter exists only because XmlSerializer needs one, and it does nothing. A
            // loaded name is not used to restore the profile.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [requires generation].
        /// </summary>
        /// <value><c>true</c> if [requires generation]; otherwise, <c>false</c>.</value>
        public bool RequiresGeneration { get; set; }

        /// <summary>
        /// Gets or sets the update delegate.
        /// </summary>
        /// <value>The update delegate.</value>
        [XmlIgnore]
        public AreaDelegate UpdateDelegate { get; set; }

        /// <summary>
        /// Gets or sets the field changed delegate.
        /// </summary>
        /// <value>The field changed delegate.</value>
        [XmlIgnore]
        public FieldDelegate FieldChangedDelegate { get; set; }

        /// <summary>
        /// Called when [field changed].
        /// </summary>
        /// <param name="field">The field changed.</param>
        private void OnFieldChanged(IFieldConfigurationModel field)
        {
            // A CPU change can show or hide fields in every area, so each area refreshes its
            // visibility and UpdateDelegate is called once per area. Every other field change goes
            // straight to FieldChangedDelegate.
            if (field.Association.Field == "CPU")
            {
                foreach (IAreaConfiguration area in _areas)
                {
                    area.UpdateVisibility();

                    if (this.UpdateDelegate != null)
                    {
                        this.UpdateDelegate(area);
                    }
                }
            }

            if (this.FieldChangedDelegate != null)
            {
                this.FieldChangedDelegate(field);
            }
        }

        /// <summary>
        /// Determines whether this instance [can add area] the specified area meta model.
        /// </summary>
        /// <param name="areaMetaModel">The area meta model.</param>
        /// <returns><c>true</c> if this instance [can add area] the specified area meta model; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.InvalidOperationException">No local area in this control unit</exception>
        public bool CanAddArea(IAreaDefinition areaMetaModel)
        {
            System.Diagnostics.Debug.Assert(areaMetaModel != null);
            // Areas are counted by Name, the definition or type name, not by AreaName, the unique
            // display name. MaximumCount and MinimumCount therefore limit how many areas of each
            // kind exist.
            int sameNameAreaCount = _areas.Count(item => item.Name == areaMetaModel.Name);

            if (sameNameAreaCount < areaMetaModel.MaximumCount)
            {
                // A Remote area is also limited by the local area. With no local area this throws
                // instead of returning false. SingleOrDefault also throws if more than one local
                // area exists.
                if (areaMetaModel.Name == "Remote")
                {
                    LocalAreaConfigurationModel local = this._areas.OfType<LocalAreaConfigurationModel>().SingleOrDefault();
                    if (local == null)
                    {
                        throw new System.InvalidOperationException("No local area in this control unit");
                    }

                    return local.CanCreateRemoteArea;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether this instance [can remove area] the specified area meta model.
        /// </summary>
        /// <param name="areaMetaModel">The area meta model.</param>
        /// <returns><c>true</c> if this instance [can remove area] the specified area meta model; otherwise, <c>false</c>.</returns>
        public bool CanRemoveArea(IAreaDefinition areaMetaModel)
        {
            System.Diagnostics.Debug.Assert(areaMetaModel != null);
            int sameNameAreaCount = _areas.Count(item => item.Name == areaMetaModel.Name);

            // Removing is allowed only while the count stays at or above MinimumCount. For
            // example, with MinimumCount 1 and one area of that name present, the result is false.
            return sameNameAreaCount > areaMetaModel.MinimumCount;
        }

        /// <summary>
        /// Adds the area.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <param name="updateFieldDependencies">if set to <c>true</c> the area dependent fields are updated.</param>
        /// <returns><c>true</c> if the area was added; otherwise, <c>false</c>.</returns>
        public bool AddArea(IAreaConfiguration area, bool updateFieldDependencies = true)
        {
            System.Diagnostics.Debug.Assert(area != null);

            if (!this.CanAddArea(area))
            {
                ApplicationContext.Logger.Error(string.Format("An area of type [{0}] has been rejected by this control unit", area.Name));
                return false;
            }

            string baseName = area.AreaName;
            int i = 2;

            // Makes AreaName unique inside this control unit by adding a counter that starts at 2.
            // For example, adding "Remote" when "Remote" and "Remote 2" already exist gives
            // "Remote 3". The counter is added to the first name, not stacked on earlier attempts.
            while (this._areas.Any(item => item.AreaName == area.AreaName))
            {
                area.AreaName = string.Format("{0} {1}", baseName, i++);
            }

            // The area is linked to this unit and its field events are routed through
            // OnFieldChanged before the catalog update and before the area joins the list.
            area.ControlUnit = this;
            area.FieldChangedDelegate = this._internalFieldChangedDelegate;

            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            if (updateFieldDependencies)
            {
                // Runs before the area is added to _areas, so while dependencies are updated, this
                // unit's area list does not yet contain the new area.
                catalog.UpdateAreaDependentFields(area, this, true);
            }

            this._areas.Add(area);

            return true;
        }

        /// <summary>
        /// Removes the area.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <exception cref="System.ArgumentException">The specified area was not found in this control unit. - area</exception>
        public void RemoveArea(IAreaConfiguration area)
        {
            System.Diagnostics.Debug.Assert(area != null);

            // RemoveArea does not call CanRemoveArea, so a caller that skips that check can go
            // below MinimumCount. The area's ControlUnit and delegate links are left as they are.
            if (!this._areas.Remove(area))
            {
                throw new System.ArgumentException("The specified area was not found in this control unit.", "area");
            }
        }

        /// <summary>
        /// Adds the shared field.
        /// </summary>
        /// <param name="fieldModel">The field model.</param>
        public void AddSharedField(IFieldConfigurationModel fieldModel)
        {
            // Fields with an Association equal to one already stored are ignored, so the first
            // registered field wins. The comparison uses the Association type's own equality.
            if (this._sharedFields.Any(f => f.Association == fieldModel.Association))
            {
                return;
            }

            this._sharedFields.Add(fieldModel);
        }

        /// <summary>
        /// Gets the area configuration related to the local area.
        /// </summary>
        /// <returns> Returns the IAreaConfiguration instance related to the area of type "Local". </returns>
        public IAreaConfiguration GetLocalArea()
        {
            // Single throws when there is no local area or more than one local area. CPUField and
            // CPU depend on this method, so both throw before a local area has been added.
            return this._areas.Single(a => a is ILocalAreaConfiguration);
        }

        /// <summary>
        /// Gets the area configurations related to a remote area.
        /// </summary>
        /// <returns> Returns the area configurations related to the an area of type "Remote". </returns>
        public IEnumerable<IAreaConfiguration> GetRemoteAreas()
        {
            // FindAll returns a new list, so adding or removing areas later does not change what a
            // caller already holds.
            return this._areas.FindAll(a => a is IRemoteAreaConfiguration);
        }

        #endregion

        #region IControlUnitConfigurationModel

        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool IsDirty
        {
            get
            {
                return this._isDirty;
            }

            set
            {
                this._isDirty = value;
                // Clearing the dirty flag also clears the error flag. Setting it to true leaves
                // IsErroneous unchanged.
                if (!this._isDirty)
                {
                    this._isErroneous = false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is erroneous.
        /// </summary>
        /// <value><c>true</c> if this instance is erroneous; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool IsErroneous
        {
            get
            {
                return this._isErroneous;
            }

            set
            {
                this._isErroneous = value;
            }
        }

        /// <summary>
        /// Gets the CPU field.
        /// </summary>
        /// <value>The CPU field.</value>
        [XmlIgnore]
        private IProductPackageSelectionField CPUField
        {
            get
            {
                if (this._cpuField == null)
                {
                    // Cached the first time it is read. If the local area is later replaced, this
                    // still points to the field of the old local area.
                    this._cpuField = (IProductPackageSelectionField)this.GetLocalArea()
                                                                        .GetCategory("CpuSelection")
                                                                        .GetField("CPU");
                }

                return this._cpuField;
            }
        }

        /// <summary>
        /// Gets or sets the Central Processing Unit.
        /// </summary>
        /// <value>The CPU.</value>
        [XmlIgnore]
        public IMXXModule CPU
        {
            get
            {
                return (IMXXModule)this.CPUField.SelectedProduct;
            }

            set
            {
                this.CPUField.SelectedProduct = value;
            }
        }

        /// <summary>
        /// Gets or sets the Central Processingf Unit reference.
        /// </summary>
        /// <value>The CPU.</value>
        [XmlIgnore]
        public string CPUReference
        {
            get
            {
                // Throws a NullReferenceException when no CPU is selected.
                return this.CPU.Reference;
            }

            set
            {
                this.CPU = GenericCatalog.GetProductFromReference<IMXXModule>(value, typeof(PACCatalog));
            }
        }

        /// <summary>
        /// Les shared fields
        /// </summary>
        private List<IFieldConfigurationModel> _sharedFields = new List<IFieldConfigurationModel>();

        /// <summary>
        /// Gets the shared fields list.
        /// </summary>
        /// <value>The shared fields list.</value>
        [XmlIgnore]
        public IEnumerable<IFieldConfigurationModel> SharedFields
        {
            get
            {
                return this._sharedFields;
            }
        }

        /// <summary>
        /// Gets the areas.
        /// </summary>
        /// <value>The areas.</value>
        [XmlIgnore]
        public IEnumerable<IAreaConfiguration> Areas
        {
            get
            {
                return this._areas;
            }
        }

        #endregion

        /// <summary>
        /// Gets the serializable areas.
        /// </summary>
        /// <value>The serializable areas.</value>
        [XmlElement(typeof(DistributedAreaConfigurationModel))]
        [XmlElement(typeof(RemoteAreaConfigurationModel))]
        [XmlElement(typeof(LocalAreaConfigurationModel))]
        public object[] SerializableAreas
        {
            get
            {
                return this._areas.ToArray();
            }

            set
            {
                if (value == null)
                {
                    return;
                }

                PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
                // XmlSerializer fills this property with the concrete Local, Remote and
                // Distributed area models, so every element is expected to cast to
                // IAreaConfiguration; an element that does not will make Cast throw here.
                List<IAreaConfiguration> areaList = value.ToList().Cast<IAreaConfiguration>().ToList();

                // Add the areas first
                foreach (IAreaConfiguration area in areaList)
                {
                    // Change propagation stays off while each area is filled and attached, so
                    // field events do not fire against a control unit whose area list is still
                    // only partly built.
                    area.PropagateFieldChanges = false;
                    area.RemoveEmptyAssociation();
                    catalog.FillAreaFromFullFieldAssociationList(area, this);
                    // Dependencies are not updated here because later areas in the list are not
                    // attached yet. They are updated in the last loop, once every area is present.
                    this.AddArea(area, false); // false to not update the fields
                }

                // Propagation is switched back on for all areas before any dependency update, so
                // the changes made by UpdateAreaDependentFields reach the field-changed delegate.
                foreach (IAreaConfiguration area in areaList)
                {
                    area.PropagateFieldChanges = true;
                }

                // Update dependencies
                foreach (IAreaConfiguration area in areaList)
                {
                    catalog.UpdateAreaDependentFields(area, this, true);
                }
            }
        }

        /// <summary>
        /// Current Area to serialize
        /// </summary>
        internal static string CurrentArea { get; set; }

        /// <summary>
        /// Current Group to serialize
        /// </summary>
        internal static string CurrentGroup { get; set; }

        /// <summary>
        /// Current Category to serialize
        /// </summary>
        internal static string CurrentCategory { get; set; }

        /// <summary>
        /// Current field to serialize
        /// </summary>
        internal static string CurrentField { get; set; }

        /// <summary>
        /// Resets the state of the serialization.
        /// </summary>
        public static void ResetSerializationState()
        {
            // These static values are shared by every instance on the thread pool and in the
            // process, so they need resetting between serialization runs.
            CurrentArea = null;
            CurrentGroup = null;
            CurrentCategory = null;
            CurrentField = null;
        }
    }
}
