namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    using MELSALIO.Common.Utilities;
    using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
    using MELSALIO.PSxBuilder.Interface.Catalog;

    /// <summary>
    /// Generic Area Implementation.
    /// </summary>
    [XmlInclude(typeof(CategoryGroupConfigurationModel))]
    public abstract class AreaModelBase : DynamicPropertyList, IAreaConfiguration
    {
        #region Fields

        IAreaDefinition _definition;
        string _description;
        Dictionary<IFieldAssociation, IFieldConfigurationModel> _fields;
        List<ICategoryGroupConfiguration> _groups = new List<ICategoryGroupConfiguration>();
        FieldDelegate _fieldAddedDelegate;
        FieldDelegate _internalFieldChangedDelegate;
        IDictionary<IFieldConfigurationModel, List<IFieldConfigurationModel>> _fieldDependencies;
        IDictionary<IFieldAssociation, IFieldConfigurationModel> _sharedFieldsDico = new Dictionary<IFieldAssociation, IFieldConfigurationModel>();
        bool _isVisibleFieldValue = true;
        bool _propagateFieldChanges = true;
        IStringField _areaNameField;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaModelBase"/> class.
        /// </summary>
        /// <param name="areaDefinition">
        /// The area definition.
        /// </param>
        protected AreaModelBase(IAreaDefinition areaDefinition)
        {
            _definition = areaDefinition;
            // Writes a static shared by all instances, so the most recently constructed area's
            // name wins.
            ControlUnitConfigurationModel.CurrentArea = areaDefinition.Name;

            // Delegates are created once here and handed to every group on AddCategoryGroup.
            _fieldAddedDelegate = OnFieldAdded;
            _internalFieldChangedDelegate = OnFieldChanged;
        }

        #endregion

        #region Properties

        #region IConfigurationItem

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlIgnore]
        public string Name
        {
            get { return _definition.Name; }
        }

        /// <summary>
        /// Gets the short description.
        /// </summary>
        /// <value>
        /// The short description.
        /// </value>
        [XmlIgnore]
        public string ShortDescription
        {
            get { return _definition.ShortDescription; }
        }

        /// <summary>
        /// Gets the long description.
        /// </summary>
        /// <value>
        /// The long description.
        /// </value>
        [XmlIgnore]
        public string LongDescription
        {
            get { return _definition.LongDescription; }
        }

        /// <summary>
        /// Gets the tooltip.
        /// </summary>
        /// <value>
        /// The tooltip.
        /// </value>
        [XmlIgnore]
        public string Tooltip
        {
            get { return  _definition.Tooltip;  }
        }
        #endregion

        /// <summary>
        /// Gets the interface type.
        /// </summary>
        /// <value>
        /// The interface.
        /// </value>
        [XmlIgnore]
        public Type Interface
        {
            get { return _definition.Interface; }
        }

        /// <summary>
        /// Gets a value indicating whether [is mandatory].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [is mandatory]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool IsMandatory
        {
            get { return _definition.IsMandatory; }
        }

        /// <summary>
        /// Gets the maximum count.
        /// </summary>
        /// <value>
        /// The maximum count.
        /// </value>
        [XmlIgnore]
        public int MaximumCount
        {
            get { return _definition.MaximumCount; }
        }

        /// <summary>
        /// Gets the minimum count.
        /// </summary>
        /// <value>
        /// The minimum count.
        /// </value>
        [XmlIgnore]
        public int MinimumCount
        {
            get { return _definition.MinimumCount; }
        }

        /// <summary>
        /// Gets the maximum count of segment in a segmented component
        /// </summary>
        [XmlIgnore]
        public int MaximumSegmentCount
        {
            get
            {
                return _definition.MaximumSegmentCount;
            }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [XmlAttribute]
        public int Id { get; set; }

        [XmlIgnore]
        public MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.IControlUnitConfiguration ControlUnit { get; set; }

        [XmlIgnore]
        public IAreaDefinition AreaDefinition
        {
            get { return _definition; }
        }

        [XmlIgnore]
        public IStringField AreaNameField
        {
            get
            {
                // Resolved lazily and cached. GetCategory throws ArgumentException if there is no
                // "Name" category, and the result is null if the field is not an IStringField.
                if(_areaNameField == null)
                {
                    _areaNameField = this.GetCategory("Name").GetField("Name") as IStringField;
                }

                return _areaNameField;
            }
        }

        /// <summary>
        /// Gets and sets the name of the area.
        /// </summary>
        /// <value>
        /// The name of the area.
        /// </value>
        [XmlIgnore]
        public string AreaName
        {
            get
            {
                return this.AreaNameField.Value;
            }
            set
            {
                this.AreaNameField.Value = value;
            }
        }

        [XmlIgnore]
        public string ErroneousName
        {
            get
            {
                // Assumes the area name field is a FieldValue<string>; any other implementation
                // throws InvalidCastException.
                return ((FieldValue<string>)this.AreaNameField).ErroneousValue;
            }
        }

        /// <summary>
        /// Gets and sets if ruggedized hardware should be used.
        /// </summary>
        [XmlIgnore]
        public bool UseRuggedizedHardware { get { return false; } set { } }

        [XmlIgnore]
        public string AreaDescription { get { return _description; } set { _description = value; } }

        /// <summary>
        /// Gets the category groups.
        /// </summary>
        /// <value>
        /// The category groups.
        /// </value>
        [XmlIgnore]
        public IEnumerable<ICategoryGroupConfiguration> CategoryGroups
        {
            get
            {
                return _groups;
            }
        }

        /// <summary>
        /// Gets or sets the digital channel reserve.
        /// </summary>
        [XmlIgnore]
        public int DigitalChannelReserve { get; set; }

        /// <summary>
        /// Gets or sets the analogic channel reserve.
        /// </summary>
        [XmlIgnore]
        public int AnalogicChannelReserve { get; set; }

        /// <summary>
        /// Gets the fields belonging to the area.
        /// </summary>
        [XmlIgnore]
        public IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields
        {
            get
            {
                // Built once from all groups and cached until OnFieldAdded clears it. ToDictionary
                // throws if two groups expose fields with the same association, so associations
                // must be unique across the whole area.
                return _fields ??
                       (_fields = _groups.SelectMany(group => group.Fields.Values)
                           .ToDictionary(field => field.Association));
            }
        }

        /// <summary>
        /// Gets the fields of the shared category groups and their generation status.
        /// </summary>
        [XmlIgnore]
        public IDictionary<IFieldAssociation, IFieldConfigurationModel> SharedFields
        {
            get { return _sharedFieldsDico; }
        }

        [XmlIgnore]
        public IDictionary<IFieldConfigurationModel, List<IFieldConfigurationModel>> FieldDependencies
        {
            get { return _fieldDependencies; }
            set { _fieldDependencies = value; }
        }

        [XmlIgnore]
        public Dictionary<IFieldAssociation, List<IFieldAssociation>> FieldAssociationDependencies
        {
            get
            {
                return _definition.FieldAssociationDependencies;
            }
            set
            {
                _definition.FieldAssociationDependencies = value;
            }
        }


        /// <summary>
        /// Gets the categories, including visible and hidden ones.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<ICategoryConfiguration> Categories
        {
            get { return _groups.SelectMany(group => group.Categories); }
        }

        /// <summary>
        /// Filtered Category group list to serialize.
        /// Only the category group that are not default should be serialized
        /// </summary>
        [XmlElement]
        [XmlElement(typeof(CategoryGroupConfigurationModel))]
        public object[] SerializableCategoryGroups
        {
            // Groups whose IsDefault is true are left out of the XML, so only non-default groups
            // round-trip through serialization.
            get { return _groups.Where(item => !item.IsDefault).ToArray(); }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Groups read back from XML are added directly, bypassing AddCategoryGroup, so
                // they get no added or changed delegates here.
                _groups.AddRange(value.Cast<ICategoryGroupConfiguration>());
            }
        }
        #region PropertyDelegate

        /// <summary>
        /// Gets or sets the field added delegate.
        /// </summary>
        [XmlIgnore]
        public MELSALIO.PSxBuilder.Interface.Catalog.FieldDelegate FieldAddedDelegate
        {
            get { return _fieldAddedDelegate; }

            // The setter combines handlers instead of replacing them, so assigning here adds a
            // subscriber and the constructor's OnFieldAdded stays attached.
            set { _fieldAddedDelegate += value; }
        }

        /// <summary>
        /// Gets or sets the field changed delegate.
        /// </summary>
        [XmlIgnore]
        public MELSALIO.PSxBuilder.Interface.Catalog.FieldDelegate FieldChangedDelegate { get; set; }

        /// <summary>
        /// Gets the internal field changed delegate.
        /// </summary>
        [XmlIgnore]
        public MELSALIO.PSxBuilder.Interface.Catalog.FieldDelegate InternalFieldChangedDelegate
        {
            get { return _internalFieldChangedDelegate; }
        }

        /// <summary>
        /// Gets and sets a value indicating whether or not field changes should be propagated through the area.
        /// </summary> 
        [XmlIgnore]
        public bool PropagateFieldChanges
        {
            get { return _propagateFieldChanges; }
            set { _propagateFieldChanges = value; }
        }
        #endregion

        #region IVisibility
        /// <summary>
        /// Gets and sets a value indicating whether this entity is visible.
        /// </summary>
        [XmlIgnore]
        public bool IsVisible
        {
            get
            {
                // The area counts as visible only when its own flag is set and at least one group
                // is visible, so an area with no groups is never visible.
                return _isVisibleFieldValue && _groups.Any(cg => cg.IsVisible);
            }
            set { _isVisibleFieldValue = value; }
        }

        #endregion
        #endregion

        #region Methods

        #region IAreaConfiguration Members

        /// <summary>
        /// Adds the category group.
        /// </summary>
        /// <param name="group">
        /// The group.
        /// </param>
        public void AddCategoryGroup(ICategoryGroupConfiguration group)
        {
            // Groups added before a later FieldAddedDelegate assignment keep the delegate instance
            // they were given here, because delegates are immutable and += makes a new one.
            group.FieldAddedDelegate = _fieldAddedDelegate;
            // Every group reports changes through OnFieldChanged, so dependency refresh and the
            // public FieldChangedDelegate run for all groups added this way.
            group.FieldChangedDelegate = _internalFieldChangedDelegate;
            _groups.Add(group);
        }

        /// <summary>
        /// Duplicates this instance.
        /// </summary>
        /// <returns>The duplicate copy</returns>
        public abstract IAreaConfiguration Duplicate();

        /// <summary>
        /// Gets the field.
        /// </summary>
        /// <typeparam name="TValue">
        /// The type of the value.
        /// </typeparam>
        /// <param name="association">
        /// The association.
        /// </param>
        /// <returns>
        /// A new instance implementing IFieldConfiguration of TValue type.
        /// </returns>
        public IFieldValue<TValue> GetField<TValue>(IFieldAssociation association)
        {
            var group = this.GetCategoryGroup(association.CategoryGroup);

            return group.GetField<TValue>(association);
        }

        /// <summary>
        /// Sets the value of the specified field.
        /// </summary>
        /// <typeparam name="TValue">
        /// Value type.
        /// </typeparam>
        /// <param name="association">
        /// Field association.
        /// </param>
        /// <param name="value">
        /// New value.
        /// </param>
        public void SetField<TValue>(IFieldAssociation association, TValue value)
        {
            var group = this.GetCategoryGroup(association.CategoryGroup);

            group.SetField(association, value);
        }

        /// <summary>
        /// Gets the category group.
        /// </summary>
        /// <param name="categoryGroupKey">The category group key.</param>
        /// <returns>The category group</returns>
        public ICategoryGroupConfiguration GetCategoryGroup(string categoryGroupKey)
        {
            // Matches by ordinal-culture CompareTo equality and returns the first group with that
            // name.
            var group = _groups.Find(item => item.Name.CompareTo(categoryGroupKey) == 0);
            if (group == null)
            {
                // Unknown keys throw instead of returning null, so callers unsure of the key
                // should check first.
                throw new ArgumentException(
                    string.Format("The key [{0}] does not match any category group in area [{1}].", categoryGroupKey, Name));
            }

            return group;
        }

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <param name="categoryKey">The category key.</param>
        /// <returns>The category</returns>
        public ICategoryConfiguration GetCategory(string categoryKey)
        {
            ICategoryConfiguration category;
            foreach (var group in _groups)
            {
                // Groups are searched in insertion order, and the first category with a matching
                // name wins.
                category = group.Categories.FirstOrDefault(item => item.Name.CompareTo(categoryKey) == 0);
                if(category != null)
                {
                    return category;
                }
            }

            // Throws rather than returning null; use HasCategory or TryFindField for lookups that
            // may fail.
            throw new ArgumentException(
                    string.Format("The key [{0}] does not match any category in this area.", categoryKey));
        }

        /// <summary>
        /// Checks if the area contains a category.
        /// </summary>
        /// <param name="categoryKey">The category key.</param>
        /// <returns>if the area contains a category or not</returns>
        public bool HasCategory(string categoryKey)
        {
            ICategoryConfiguration category;         
            foreach (var group in _groups)
            {
                category = group.Categories.FirstOrDefault(item => item.Name.CompareTo(categoryKey) == 0);
                if (category != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tries to find a specific field not sure it exists using its full name (category.field-name)
        /// </summary>
        /// <param name="fullFieldName">Full field name.</param>
        /// <param name="foundField">If found returns the field, null if not.</param>
        /// <returns>True if found, false if not.</returns>
        public bool TryFindField(string fullFieldName, out IFieldConfigurationModel foundField)
        {
            foundField = null;
            // Empty segments are dropped, so "Cat..Field" still splits into two parts. Any other
            // part count returns false, for example "A.B.C" gives three.
            string[] nameParts = fullFieldName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            
            // HasCategory is checked first so the GetCategory below cannot throw.
            if (nameParts.Count() != 2 || !HasCategory(nameParts[0]))
            {
                return false;
            }

            var category = GetCategory(nameParts[0]);
            return category.TryGetField(nameParts[1], out foundField);
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            foreach (var group in _groups)
            {
                group.Reset();
            }
        }

        #endregion

        #region Protected and Private Methods
        /// <summary>
        /// Copy properties to the new object
        /// </summary>
        /// <param name="other">The other.</param>
        protected void CopyTo(ref AreaModelBase other)
        {
            other.Id = Id;
            foreach (var item in _groups)
            {
                // Each group is duplicated and added through AddCategoryGroup, so the copy's
                // groups are wired to the copy's delegates and not to this instance's.
                var clone = item.Duplicate();
                other.AddCategoryGroup(clone);
            }
        }

        /// <summary>
        /// Called when a field has been added to one of the underlying category groups.
        /// </summary>
        /// <param name="field">The added field.</param>
        protected virtual void OnFieldAdded(IFieldConfigurationModel field)
        {
            // Drops the cached Fields dictionary so the next read rebuilds it with the new field
            // included.
            _fields = null;
        }

        /// <summary>
        /// Called when a field has been changed
        /// Calls dependent fields updates
        /// </summary>
        /// <param name="field">
        /// The field.
        /// </param>
        private void OnFieldChanged(IFieldConfigurationModel field)
        {
            // When propagation is off, dependent fields are not refreshed and FieldChangedDelegate
            // is not raised either.
            if(!_propagateFieldChanges)
            {
                return;
            }

            // Dependencies are assigned from outside; until then a change refreshes nothing and
            // raises no delegate.
            if(_fieldDependencies == null)
            {
                return;
            }

            
            List<IFieldConfigurationModel> dependencies = null;

            // Fields are looked up by the dictionary's key comparison, so the instance that
            // changed must be the one used as the key.
            if (_fieldDependencies.TryGetValue(field, out dependencies))
            {
                foreach(var dependentField in dependencies)
                {
                    // Each dependent field is re-filtered before its visibility is updated, always
                    // in that order.
                    dependentField.Filter(null, false);
                    dependentField.UpdateVisibility(null, false);
                }
            }

            // The external delegate runs after the dependent fields have been refreshed, so
            // subscribers see the updated state.
            if(FieldChangedDelegate != null)
            {
                FieldChangedDelegate(field);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Updates the area visibility from the CPU visibility field.
        /// </summary>
        public void UpdateVisibility()
        {
            try
            {
                // Any failure to find the CPU category or field is swallowed by the catch below,
                // and the visibility flag then keeps its previous value.
                var cpu = this.GetCategory("CpuSelection");
                var isVisibleField = cpu.GetField("IsVisible") as IBooleanField;
                if (isVisibleField != null)
                {
                    isVisibleField.UpdateVisibility(null, false);
                }

                // A missing or non-boolean IsVisible field leaves the area visible by its own
                // flag.
                _isVisibleFieldValue = isVisibleField == null || isVisibleField.IsVisible;
            }
            catch
            {
                // The CPU | IsVisible is not found or somehow broken, just remove the gestion of the visibility on the Area
                // This means no cpu selection category in Monitoring Profile
            }
        }

        /// <summary>
        /// Removes empty associations.
        /// </summary> 
        public void RemoveEmptyAssociation()
        {
            //Remove the empty associations with no definition
            this._groups.RemoveAll(g => g.Definition == null);
            //Go down the structure to continue removing
            foreach (var cg in this._groups)
            {
                // Groups without a definition are removed first, so the recursion only reaches the
                // groups that remain.
                cg.RemoveEmptyAssociation();
            }
        }
    }
}
