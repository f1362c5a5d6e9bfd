/*
 * Holds one group of category configurations, backed by a catalog definition item that supplies
 * its name and descriptions. Categories join through AddCategory, which wires each one's
 * field-added and field-changed callbacks to this group's private handlers. Those handlers
 * recompute IsVisible from the children, drop the cached field dictionary when a field is added,
 * and forward changes to FieldChangedDelegate. Field reads and writes are routed by the
 * association's Category name to the matching child. For XML, the Name attribute resolves the
 * definition from the catalog, and only categories that are not at their default are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Serialization;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Category;
using MELSALIO.Common.ProductCatalog.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    [XmlType("Group")]
    public class CategoryGroupConfigurationModel : DynamicPropertyList, IIslandCategoryGroupConfiguration, IDropCategoryGroupConfiguration
    {
        [XmlIgnore]
        public string ShortDescription
        {
            get
            {
                // These descriptive properties read straight from _definition, so they throw a
                // NullReferenceException when no definition was passed to the constructor and the
                // Name setter could not resolve one.
                return _definition.ShortDescription;
            }
        }

        [XmlIgnore]
        public string LongDescription
        {
            get
            {
                return _definition.LongDescription;
            }
        }

        [XmlIgnore]
        public string Tooltip
        {
            get
            {
                return _definition.Tooltip;
            }
        }

        [XmlIgnore]
        public IConfigurationItem Definition
        {
            get
            {
                return _definition;
            }
        }



        private IConfigurationItem _definition;
        /// <summary>
        /// Insertion order is kept, and GetCategory returns the first category whose Name matches,
        /// so a later category with a duplicate name is never reached by lookup.
        /// </summary>
        private List<ICategoryConfiguration> _categories = new List<ICategoryConfiguration>();

        /// <summary>
        /// For serialization purposes only
        /// </summary>
        private CategoryGroupConfigurationModel()
        {
            // Binding the handlers here gives them to both the public constructor and the
            // deserializer. AddCategory hands these same delegate instances to every category.
            _fieldAddedDelegate = OnFieldAdded;
            _internalFieldChangedDelegate = OnFieldChanged;
        }

        public CategoryGroupConfigurationModel(IConfigurationItem definition)
            : this()
        {
            _definition = definition;
        }

        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                return _definition.Name;
            }

            set
            {
                try
                {
                    // Looks the definition up by name in the catalog. On any exception the error
                    // is only logged, and _definition keeps its previous value, which is null on
                    // the deserialization path.
                    _definition = CatalogManager.Instance.GetCatalog<PACCatalog>().GetCategoryGroupMetaModelFrom(value);
                    // Records the group being read in a static shared by all instances. This
                    // happens only when the lookup succeeds, and
                    // ControlUnitConfigurationModel.ResetSerializationState clears it.
                    ControlUnitConfigurationModel.CurrentGroup = _definition.Name;
                }
                catch (Exception)
                {
                    ApplicationContext.Logger.Error(String.Format("Category group {0} is not recognized by catalog", value));
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<ICategoryConfiguration> Categories
        {
            get
            {
                return _categories;
            }
        }

        [XmlElement(typeof(ProductPackageCategoryModel))]
        [XmlElement(typeof(ChannelPackageCategoryModel))]
        [XmlElement(typeof(ProductPackageSegmentListCategoryModel))]
        [XmlElement(typeof(ChannelPackageSegmentListCategoryModel))]
        [XmlElement(typeof(AutomaticChannelPackageCategoryModel))]
        [XmlElement(typeof(AutomaticChannelPackageSegmentListCategoryModel))]
        [XmlElement(typeof(StandardCategory))]
        [XmlElement(typeof(CableLengthCategory))]
        [XmlElement(typeof(CANOPENCategory))]
        [XmlElement]
        public object[] SerializableCategories
        {
            get
            {
                // Categories still at their default are omitted. For example, a group of three
                // categories with one changed writes a single element.
                return _categories.Where(item => !item.IsDefault).ToArray();
            }

            set
            {
                if (value != null)
                {
                    // Replaces the list wholesale without going through AddCategory, so this
                    // setter does not wire the group's callbacks into the loaded categories. A
                    // null array leaves the current list untouched, and an element that is not an
                    // ICategoryConfiguration makes Cast throw.
                    _categories = new List<ICategoryConfiguration>(value.Cast<ICategoryConfiguration>());
                }
            }
        }

        [XmlIgnore]
        public bool IsDefault
        {
            get
            {
                // An empty group also counts as default, because All over no items yields true.
                return _categories.All(item => item.IsDefault);
            }
        }

        /// <summary>
        ///     Occurs when a dynamic field is added to this category group.
        /// </summary>
        private FieldDelegate _fieldAddedDelegate;

        [XmlIgnore]
        public FieldDelegate FieldAddedDelegate
        {
            get
            {
                return _fieldAddedDelegate;
            }

            set
            {
                // Appends with += instead of replacing, so each assignment adds another
                // subscriber. Categories added earlier keep the delegate instance they received in
                // AddCategory, because delegates are immutable.
                _fieldAddedDelegate += value;
            }
        }

        [XmlIgnore]
        public FieldDelegate FieldChangedDelegate
        {
            get;
            set;
        }

        [XmlIgnore]
        public FieldDelegate InternalFieldChangedDelegate
        {
            get
            {
                return _internalFieldChangedDelegate;
            }
        }

        [XmlIgnore]
        public bool IsVisible
        {
            get;
            set;
        }

        private Dictionary<IFieldAssociation, IFieldConfigurationModel> _fields;

        [XmlIgnore]
        public IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields
        {
            get
            {
                if (_fields == null)
                {
                    // Built lazily from every category's fields, keyed by association.
                    // ToDictionary throws ArgumentException if two categories expose the same
                    // association. Only OnFieldAdded clears this cache.
                    _fields = _categories.SelectMany(category => category.Fields.Values).ToDictionary(field => field.Association);
                }

                return _fields;
            }
        }

        private void OnFieldAdded(IFieldConfigurationModel field)
        {
            // Clearing the cache lets the next Fields read include the newly added field.
            _fields = null;
            IsVisible = _categories.Any(c => c.IsVisible);
        }

        private void OnFieldChanged(IFieldConfigurationModel field)
        {
            IsVisible = _categories.Any(c => c.IsVisible);

            // Forwarding happens after visibility is recomputed, so listeners see the updated
            // IsVisible.
            if (FieldChangedDelegate != null)
                FieldChangedDelegate(field);
        }

        /// <summary>
        /// Occurs when a field changed in this configuration model or any child model.
        /// </summary>
        private FieldDelegate _internalFieldChangedDelegate;

        public void AddCategory(ICategoryConfiguration category)
        {
            // The category is given the private handlers, not the public FieldChangedDelegate, so
            // its changes pass through OnFieldChanged before reaching outside listeners.
            category.FieldAddedDelegate = _fieldAddedDelegate;
            category.FieldChangedDelegate = _internalFieldChangedDelegate;
            _categories.Add(category);
        }
        
        public ICategoryConfiguration GetCategory(string categoryName)
        {
            // Matches names exactly and is case-sensitive.
            ICategoryConfiguration category = _categories.Find(item => item.Name == categoryName);
            if (category == null)
            {
                // Throws instead of returning null, so GetField and SetField raise
                // ArgumentException for any association whose Category is not in this group.
                throw new ArgumentException(String.Format("The name [{0}] does not match any category group in group [{1}].", categoryName, Name));
            }

            return category;
        }

        public Interface.AutoConfiguration.Field.IFieldValue<TValue> GetField<TValue>(IFieldAssociation association)
        {
            ICategoryConfiguration category = GetCategory(association.Category);
            return category.GetField<TValue>(association);
        }

        public void SetField<TValue>(IFieldAssociation association, TValue value)
        {
            ICategoryConfiguration category = GetCategory(association.Category);
            category.SetField(association, value);
        }

        public void Reset()
        {
            foreach (var category in _categories)
            {
                category.Reset();
            }
        }

        public ICategoryGroupConfiguration Duplicate()
        {
            // The copy shares the same definition object. Each category is duplicated and re-added
            // through AddCategory, so the copy's categories report to the copy's own handlers.
            // Outside subscribers, IsVisible and the rack settings are not carried over.
            CategoryGroupConfigurationModel model = new CategoryGroupConfigurationModel(_definition);

            foreach (var category in _categories)
            {
                ICategoryConfiguration duplicatedCategory = category.Duplicate();
                model.AddCategory(duplicatedCategory);
            }

            return model;
        }

        /// <summary>
        /// These runtime-only values are excluded from XML and are not copied by Duplicate.
        /// </summary>
        [XmlIgnore]
        public int GlobalEmptySlotCount { get; set; }

        [XmlIgnore]
        public bool NoExtendedRack { get; set; }

        [XmlIgnore]
        public int MinimumDropNumber { get; set; }

        [XmlIgnore]
        public string SelectedFirstRack { get; set; }

        [XmlIgnore]
        public string SelectedExtendedRack { get; set; }

        [XmlIgnore]
        public string SelectedHsbyLink { get; set; }

        public void RemoveEmptyAssociation()
        {
            // Drops every category whose Definition is null. The cached Fields dictionary is not
            // cleared here.
            _categories.RemoveAll(c => c.Definition == null);
        }
    }
}
