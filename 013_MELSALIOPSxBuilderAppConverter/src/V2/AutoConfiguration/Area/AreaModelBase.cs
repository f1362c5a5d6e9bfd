using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.CategoryGroup;
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Area
{
    /// <summary>
    /// Generic Area Configuration Element
    /// </summary>
    [XmlInclude(typeof(CategoryGroupConfigurationModel))]
    public abstract class AreaModelBase : DynamicPropertyList, IAreaConfiguration
    {
        #region Fields

        /// <summary>
        /// Area Definition
        /// </summary>
        private IAreaDefinition _definition;

        /// <summary>
        /// Area Description
        /// </summary>
        private string _description;

        /// <summary>
        /// Category Groups contained in this Area
        /// </summary>
        private List<ICategoryGroupConfiguration> _groups = new List<ICategoryGroupConfiguration>();

        /// <summary>
        /// Field-dictionary
        /// </summary>
        private IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> _fields;

        /// <summary>
        /// Delegate for signaling when a ConfigurationField has been added
        /// </summary>
        private FieldDelegate _fieldAddedDelegate;

        /// <summary>
        /// Delegate for signaling when a ConfigurationField value has been changed
        /// </summary>
        private FieldDelegate _internalFieldChangedDelegate;

        /// <summary>
        /// Shared field dictionary
        /// </summary>
        private IDictionary<IFieldAssociation, IFieldConfigurationModel> _sharedFieldsDico = new Dictionary<IFieldAssociation, IFieldConfigurationModel>();

        /// <summary>
        /// The fields dependancies
        /// </summary>
        private IDictionary<IFieldConfigurationModel, List<IFieldConfigurationModel>> _fieldDependencies;

        IStringField _areaNameField;

        /// <summary>
        /// Visible field
        /// </summary>
        private bool _isVisibleFieldValue = true;

        /// <summary>
        /// Enabled Auto Update field
        /// </summary>
        private bool _propagateFieldChanges = true;

        #endregion Fields


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="areaDefinition">The type of the source component of the module, as defined in the MetaModel</param>
        protected AreaModelBase(IAreaDefinition areaDefinition)
        {
            _definition = areaDefinition;
            // Every area constructed sets this shared current-area name, so the value reflects the
            // most recently constructed area, not necessarily this one.
            ControlUnitConfigurationModel.CurrentArea = areaDefinition.Name;
            // The delegates are created once here so that every category group added later
            // receives the same instances and reports back to this area.
            _fieldAddedDelegate = new FieldDelegate(OnFieldAdded);
            _internalFieldChangedDelegate = new FieldDelegate(OnFieldChanged);
        }

        /// <summary>
        /// Abstract Build Copy method
        /// </summary>
        /// <returns>IAreaConfiguration instance</returns>
        public abstract IAreaConfiguration Duplicate();

        #region Properties

        /// <summary>
        /// Name of the Area. May come from <see cref="AreaDefinition"/> 
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            get
            {
                return _definition.Name;
            }
        }

        /// <summary>
        /// Short name of the Area. May come from <see cref="AreaDefinition"/> 
        /// </summary>
        [XmlIgnore]
        public string ShortDescription
        {
            get
            {
                return _definition.ShortDescription;
            }
        }

        /// <summary>
        /// Long Description of the Area. May come from <see cref="AreaDefinition"/> 
        /// </summary>
        [XmlIgnore]
        public string LongDescription
        {
            get
            {
                return _definition.LongDescription;
            }
        }

        /// <summary>
        /// Tool-tip of the Area. May come from <see cref="AreaDefinition"/> 
        /// </summary>
        [XmlIgnore]
        public string Tooltip
        {
            get
            {
                return _definition.Tooltip;
            }
        }

        /// <summary>
        /// Constant interface type Area. May come from <see cref="AreaDefinition"/> 
        /// </summary>
        [XmlIgnore]
        public Type Interface
        {
            get
            {
                return _definition.Interface;

            }
        }

        /// <summary>
        /// Mandatory state of the Area. May come from <see cref="AreaDefinition"/> 
        /// </summary>
        [XmlIgnore]
        public bool IsMandatory
        {
            get
            {
                return _definition.IsMandatory;
            }
        }

        /// <summary>
        /// Area MaximumCount. May come from <see cref="AreaDefinition"/> 
        /// </summary>
        [XmlIgnore]
        public int MaximumCount
        {
            get
            {
                return _definition.MaximumCount;
            }
        }

        /// <summary>
        /// Area MinimumCount. May come from <see cref="AreaDefinition"/> 
        /// </summary>
        [XmlIgnore]
        public int MinimumCount
        {
            get
            {
                return _definition.MinimumCount;
            }
        }

        /// <summary>
        /// Max Segment Count. May come from <see cref="AreaDefinition"/> 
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
        /// Area Identifier
        /// </summary>
        [XmlAttribute]
        public int Id { get; set; }

        /// <summary>
        /// Control unit of the current Area instance
        /// </summary>
        [XmlIgnore]
        public IControlUnitConfiguration ControlUnit { get; set; }

        #endregion

        #region IAreaConfiguration

        /// <summary>
        /// Access to area definition
        /// </summary>
        [XmlIgnore]
        public IAreaDefinition AreaDefinition
        {
            get
            {
                return _definition;
            }
        }

        /// <summary>
        /// Access to area name field
        /// </summary>
        [XmlIgnore]
        public IStringField AreaNameField
        {
            get
            {
                // The name field is looked up once and cached; GetCategory throws
                // ArgumentException if no category named "Name" exists, and the cache stays null
                // if the field is not an IStringField.
                if (_areaNameField == null)
                {
                    _areaNameField = GetCategory("Name").GetField("Name") as IStringField;
                }

                return _areaNameField;
            }
        }

        /// <summary>
        /// Access to area name
        /// </summary>
        [XmlIgnore]
        public string AreaName
        {
            get { return AreaNameField.Value; }
            set
            {
                AreaNameField.Value = value;
            }
        }

        /// <summary>
        /// Access to erroneous area name field
        /// </summary>
        [XmlIgnore]
        public string ErroneousName
        {
            get
            {
                // The cast assumes the name field is a FieldValue<string>; any other IStringField
                // implementation makes this getter throw InvalidCastException.
                return ((FieldValue<string>)AreaNameField).ErroneousValue;
            }
        }
        #endregion

        #region IAreaConfiguration Legacy (should be discarded)

        /// <summary>
        /// UseRuggedised
        /// </summary>
        [XmlIgnore]
        public bool UseRuggedizedHardware
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        /// <summary>
        /// AreaDescription
        /// </summary>
        [XmlIgnore]
        public string AreaDescription
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }

        #endregion

        #region Source

        /// <summary>
        /// CategoryGroups
        /// </summary>
        [XmlIgnore]
        public IEnumerable<ICategoryGroupConfiguration> CategoryGroups
        {
            get
            {
                return _groups;
            }
        }

        [XmlIgnore]
        public int DigitalChannelReserve { get; set; }

        [XmlIgnore]
        public int AnalogicChannelReserve { get; set; }


        /// <summary>
        /// Fields of the area
        /// </summary>
        [XmlIgnore]
        public IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields
        {
            get
            {
                // The dictionary is built lazily from all groups and dropped by OnFieldAdded, so
                // fields added later appear on the next access; ToDictionary throws if two fields
                // share an association.
                if (_fields == null)
                    _fields = _groups.SelectMany(group => group.Fields.Values).ToDictionary(field => field.Association);
                return _fields;
            }
        }

        /// <summary>
        /// Shared fields of the area
        /// </summary>
        [XmlIgnore]
        public IDictionary<IFieldAssociation, IFieldConfigurationModel> SharedFields
        {
            get
            {
                return _sharedFieldsDico;
            }
        }

        /// <summary>
        /// Maps a field to the fields whose filter and visibility must be re-evaluated when it
        /// changes; while null, OnFieldChanged only forwards to outside subscribers.
        /// </summary>
        [XmlIgnore]
        public IDictionary<IFieldConfigurationModel, List<IFieldConfigurationModel>> FieldDependencies
        {
            get
            {
                return _fieldDependencies;
            }
            set
            {
                _fieldDependencies = value;
            }
        }

        /// <summary>
        /// Stored on the area definition rather than on this instance, so a value set here is seen
        /// by every area sharing that definition.
        /// </summary>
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

        [XmlIgnore]
        public IEnumerable<ICategoryConfiguration> Categories
        {
            get
            {
                // Evaluated lazily on each enumeration, so it reflects groups added or removed
                // after the call.
                return _groups.SelectMany(group => group.Categories);
            }
        }
        #endregion

        /// <summary>
        /// Serializable Category Groups
        /// Get only non default category groups 
        /// </summary>
        [XmlElement]
        [XmlElement(typeof(CategoryGroupConfigurationModel))]
        public object[] SerializableCategoryGroups
        {
            get
            {
                // Default groups are left out of the serialized form; after deserialization they
                // are absent unless added again by other means.
                return (from item in _groups where !item.IsDefault select item).ToArray();
            }

            set
            {
                if (value == null) return;
                // The setter appends rather than replaces, and groups added this way get no
                // delegates wired as AddCategoryGroup would do, so their additions and changes do
                // not reach this area.
                _groups.AddRange(value.Cast<ICategoryGroupConfiguration>());
            }
        }

        #region Other Properties

        /// <summary>
        /// Field Added Delegate 
        /// </summary>
        [XmlIgnore]
        public FieldDelegate FieldAddedDelegate
        {
            get
            {
                return _fieldAddedDelegate;
            }
            set
            {
                // The setter combines the value with the existing delegate instead of replacing
                // it, so assigning acts as a subscription; groups already added keep the delegate
                // they were given.
                _fieldAddedDelegate += value;
            }
        }

        /// <summary>
        /// Field Changed Delegate 
        /// </summary>
        [XmlIgnore]
        public FieldDelegate FieldChangedDelegate { get; set; }

        /// <summary>
        /// Internal Field Changed Delegate 
        /// </summary>
        [XmlIgnore]
        public FieldDelegate InternalFieldChangedDelegate
        {
            get
            {
                return _internalFieldChangedDelegate;
            }
        }

        /// <summary>
        /// Propagate Field Changes
        /// </summary>
        [XmlIgnore]
        public bool PropagateFieldChanges
        {
            get
            {
                return _propagateFieldChanges;
            }
            set
            {
                _propagateFieldChanges = value;
            }
        }

        /// <summary>
        /// Visible Configuration Model
        /// </summary>
        [XmlIgnore]
        public bool IsVisible
        {
            get
            {
                // An area counts as visible only if its own flag is set and at least one group is
                // visible; with no groups it is never visible.
                return _isVisibleFieldValue && _groups.Any(cg => cg.IsVisible);
            }

            set
            {
                _isVisibleFieldValue = value;
            }
        }
        #endregion


        /// <summary>
        /// Add a Category Group
        /// </summary>
        public void AddCategoryGroup(ICategoryGroupConfiguration group)
        {
            // pre-conditions
            Debug.Assert(group != null);

            // body
            group.FieldAddedDelegate = _fieldAddedDelegate;
            // Groups report value changes to the internal handler, which runs dependency updates
            // before forwarding to FieldChangedDelegate.
            group.FieldChangedDelegate = _internalFieldChangedDelegate;
            _groups.Add(group);
        }

        /// <summary>
        /// Returns an IField given an IFieldAssociation
        /// </summary>
        /// <typeparam name="TValue">the type parameter of the IField to be retreived, so that calling method does not need to cast it, if you already know this param.</typeparam>
        /// <param name="association">the IFieldAssociation to be used for retrieving the IField in the group list</param>
        /// <returns>the IField concerned</returns>
        public IFieldValue<TValue> GetField<TValue>(IFieldAssociation association)
        {
            // Throws ArgumentException through GetCategoryGroup when the association names an
            // unknown category group.
            return GetCategoryGroup(association.CategoryGroup).GetField<TValue>(association);
        }

        /// <summary>
        /// Sets an IField given an IFieldAssociation
        /// </summary>
        /// <typeparam name="TValue">the type parameter of the IField to be set, so that the right method is called</typeparam>
        /// <param name="association">the IFieldAssociation to be used for setting the right IField value</param>
        /// <param name="value">the value to be set into the IField concerned</param>
        public void SetField<TValue>(IFieldAssociation association, TValue value)
        {
            GetCategoryGroup(association.CategoryGroup).SetField<TValue>(association, value);
        }

        /// <summary>
        /// Returns an CategoryGroup corresponding to a given String (which should be the result of typeof(category).ToString())
        /// </summary>
        /// <param name="categoryGroupKey">the string key to be used fir retrieving the cateory group concerned, typeof(<categoryGroup>).ToString()</param>
        /// <returns>the category corresponding to the cateogry name key</returns>
        /// <example>
        /// IGeneralCategory = control_unit[typeof(IGeneralCategory)]
        /// </example>
        public ICategoryGroupConfiguration GetCategoryGroup(string categoryGroupKey)
        {
            // Matches by exact ordinal-style name comparison via CompareTo; the first group with
            // that name wins if names repeat.
            ICategoryGroupConfiguration cg = _groups.Find(item => item.Name.CompareTo(categoryGroupKey) == 0);
            if (cg == null)
                throw new ArgumentException(string.Format("The key [{0}] does not match any category group in area [{1}].", categoryGroupKey, this.Name));
            return cg;
        }

        /// <summary>
        /// Returns an ICategory corresponding to a given String (which should be the result of typeof(category).ToString())
        /// </summary>
        /// <param name="categoryKey">the string key to be used fir retrieving the cateory, typeof(<category>).ToString()</param>
        /// <returns>the category corresponding to the cateogry name key</returns>
        public ICategoryConfiguration GetCategory(string categoryKey)
        {
            ICategoryConfiguration cc;
            foreach (var cg in _groups)
            {
                // Groups are searched in insertion order and the first matching category is
                // returned, so a duplicate name in a later group is never reached.
                cc = cg.Categories.FirstOrDefault((item) => item.Name.CompareTo(categoryKey) == 0);
                if (cc != null)
                    return cc;
            }
            throw new ArgumentException(string.Format("The key [{0}] does not match any category in this area.", categoryKey));
        }

        /// <summary>
        /// Tells whether a category corresponding to a given String (which should be the result of typeof(category).ToString()) exists
        /// </summary>
        /// <param name="categoryKey">the string key to be used fir retrieving the cateory, typeof(<category>).ToString()</param>
        /// <returns>true if a category matches the cateogry name key</returns>
        public bool HasCategory(string categoryKey)
        {
            ICategoryConfiguration cc;
            foreach (var cg in _groups)
            {
                cc = cg.Categories.FirstOrDefault((item) => item.Name.CompareTo(categoryKey) == 0);
                if (cc != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns an IField with the name given in String concatenation
        /// </summary>
        /// <param name="fullFieldName">the string key to be used fir retrieving the field concerned,(<category>.<field>).ToString()</param>
        /// <param name="foundField">the field found, or null</param>
        /// <returns>the field corresponding to the string concatenation</returns>
        public bool TryFindField(string fullFieldName, out IFieldConfigurationModel foundField)
        {
            foundField = null;
            // Empty parts are dropped, so "A..B" still yields two names, while "A.B.C" or a name
            // without a dot returns false.
            string[] names = fullFieldName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            if (names.Length != 2)
                return false;

            // An unknown category name returns false.
            if (!HasCategory(names[0]))
                return false;

            return GetCategory(names[0]).TryGetField(names[1], out foundField);
        }

        /// <summary>
        /// Will reset all field to default value
        /// </summary>
        public void Reset()
        {
            foreach (var group in _groups)
                group.Reset();
        }

        /// <summary>
        /// Copy own properties to other <see cref="AreaModelBase"/>
        /// </summary>
        /// <param name="other">The area to be filled up with own field values</param>
        protected void CopyTo(ref AreaModelBase other)
        {
            // Groups are duplicated and added through AddCategoryGroup so the copies are wired to
            // the target area's delegates, not this one's.
            other.Id = this.Id;

            foreach (var group in _groups)
            {
                ICategoryGroupConfiguration otherGroup = group.Duplicate();
                other.AddCategoryGroup(otherGroup);
            }
        }

        /// <summary>
        /// Method called when a ConfigurationField has been added to a CategoryGroup;
        /// resets the cached field dictionary.
        /// </summary>
        protected virtual void OnFieldAdded(IFieldConfigurationModel field)
        {
            // Invalidates the cached field dictionary so the next Fields access rebuilds it
            // including the new field.
            _fields = null;
        }

        /// <summary>
        /// Method called when the value of the ConfigurationField has been changed
        /// </summary>
        void OnFieldChanged(IFieldConfigurationModel field)
        {
            // When propagation is switched off, neither dependent fields nor outside subscribers
            // are notified.
            if (!_propagateFieldChanges) return;
            List<IFieldConfigurationModel> fields = null;
            if (_fieldDependencies != null && _fieldDependencies.TryGetValue(field, out fields))
            {
                foreach (var fieldThatIsDependent in fields)
                {
                    // Each dependent is filtered before its visibility is updated, so visibility
                    // is computed on the filtered state.
                    fieldThatIsDependent.Filter(null, false);
                    fieldThatIsDependent.UpdateVisibility(null, false);
                }
            }

            // invoke foreign subscribers
            if (FieldChangedDelegate != null)
                FieldChangedDelegate(field);
        }

        /// <summary>
        /// Updates the visibility of the area from its visibility field
        /// </summary>
        public void UpdateVisibility()
        {
            try
            {
                // Any exception, including a missing "CpuSelection" category, is swallowed and
                // leaves the previous visibility value unchanged.
                IBooleanField bfield = GetCategory("CpuSelection").GetField("IsVisible") as IBooleanField;

                if (bfield == null)
                    _isVisibleFieldValue = true;
                else
                    _isVisibleFieldValue = bfield.UpdateVisibility(null, false);
            }
            catch
            {
            }
        }

        /// <exclude/>
        public void RemoveEmptyAssociation()
        {
            // Groups without a definition are removed before the remaining groups clean their own
            // associations.
            _groups.RemoveAll(g => g.Definition == null);

            foreach (ICategoryGroupConfiguration group in _groups)
            {
                group.RemoveEmptyAssociation();
            }
        }
    }
}
