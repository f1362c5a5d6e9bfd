/*
 * Holds a serializable group of category configurations, written as the XML element "Group", and
 * routes field reads and writes to the category named in each field association. Setting Name
 * during deserialization resolves the group's definition from the PAC catalog and records that
 * name as ControlUnitConfigurationModel.CurrentGroup. Categories attached through AddCategory
 * receive this group's two delegates. Adding a field then clears the cached Fields dictionary and
 * recomputes IsVisible. Changing a field recomputes IsVisible and forwards the field to
 * FieldChangedDelegate. The drop settings at the end are plain stored values and are not persisted
 * to XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.CategoryGroup
{
	[XmlType("Group")]
	public class CategoryGroupConfigurationModel : DynamicPropertyList, IIslandCategoryGroupConfiguration, IDropCategoryGroupConfiguration
	{
		#region Fields

		IConfigurationItem _definition;

		List<ICategoryConfiguration> _categories = new List<ICategoryConfiguration>();

		Dictionary<IFieldAssociation, IFieldConfigurationModel> _fields;

		FieldDelegate _fieldAddedDelegate;
		FieldDelegate _internalFieldChangedDelegate;
		int _emptySlotCount;
		bool _noExtendedRack;
		int _minimumDropNumber;

		#endregion

		#region Ctor

		/// <summary>
		/// Creates the two delegates bound to this instance's handlers; the public constructor
		/// chains here so both exist before any category is attached.
		/// </summary>
		CategoryGroupConfigurationModel()
		{
			this._fieldAddedDelegate = new FieldDelegate(this.OnFieldAdded);
			this._internalFieldChangedDelegate = new FieldDelegate(this.OnFieldChanged);
		}

		public CategoryGroupConfigurationModel(IConfigurationItem definition) :  this()
		{
			_definition = definition;
		}



        #endregion

        #region Properties

        [XmlIgnore]
        public string ShortDescription
        {
            get { return _definition.ShortDescription; }
        }

        [XmlIgnore]
        public string LongDescription
        {
            get { return _definition.LongDescription; }
        }


        [XmlIgnore]
        public string Tooltip
        {
            get { return _definition.Tooltip; }
        }

        [XmlIgnore]
        public IConfigurationItem Definition
        {
            get
            {
                return _definition;
            }
        }

		[XmlAttribute("Name")]
        public string Name
        {
            get
            {
                Debug.Assert(_definition != null);
                return _definition.Name;

            }
            set
            {
                try
                {
                    // If the catalog lookup throws, the error is logged and _definition keeps its
                    // previous value, which is null for a newly constructed instance, so the Name
                    // getter's assertion would then fail.
                    this._definition = CatalogManager.Instance.GetCatalog<PACCatalog>().GetCategoryGroupMetaModelFrom(value);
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
			get { return _categories; }
		}

		[XmlElement(typeof(ChannelPackageCategoryModel)), 
		XmlElement,
		XmlElement(typeof(ProductPackageCategoryModel)),
		XmlElement(typeof(AutomaticChannelPackageSegmentListCategoryModel)), 
		XmlElement(typeof(ProductPackageSegmentListCategoryModel)), 
		XmlElement(typeof(CANOPENCategory)),
		XmlElement(typeof(CableLengthCategory)),
		XmlElement(typeof(StandardCategory)),
		XmlElement(typeof(AutomaticChannelPackageCategoryModel)),
		XmlElement(typeof(ChannelPackageSegmentListCategoryModel))]
		public object[] SerializableCategories
		{
			get 
			{
				// Only non-default categories are written, so a group whose categories are all
				// default serializes with no category elements.
				return this._categories.Where(item => !item.IsDefault).ToArray();
			}
			set 
			{
				// A null array leaves the current list untouched; otherwise the list is replaced,
				// and categories stored this way do not get the delegate wiring that AddCategory
				// performs.
				if (value != null)
					this._categories = new List<ICategoryConfiguration>(value.Cast<ICategoryConfiguration>());
			}
		}

		[XmlIgnore]
		public bool IsDefault
		{
			get
			{
				// All returns true on an empty list, so a group with no categories counts as
				// default.
				return this._categories.All(item => item.IsDefault);
			}
		}

		[XmlIgnore]
		public FieldDelegate FieldAddedDelegate
		{
			get { return this._fieldAddedDelegate; }
			// Assignment combines rather than replaces, so each value is appended to the chain
			// after OnFieldAdded, and assigning null leaves the chain unchanged.
			set { this._fieldAddedDelegate += value; }
		}

		[XmlIgnore]
		public FieldDelegate FieldChangedDelegate { get; set; }

		[XmlIgnore]
		public FieldDelegate InternalFieldChangedDelegate
		{
			get { return _internalFieldChangedDelegate; }
		}

		[XmlIgnore]
		public bool IsVisible { get; set; }

		[XmlIgnore]
		public IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields
		{
			get
			{
				// Built lazily from every category's fields and cached until OnFieldAdded clears
				// it; ToDictionary throws if two fields in different categories share the same
				// Association.
				if (this._fields == null)
					this._fields = this._categories.SelectMany(category => category.Fields.Values).ToDictionary(field => field.Association);

				return this._fields;
			}
		}

		private void OnFieldAdded(IFieldConfigurationModel field)
		{
			// reset the dictionnary
			this._fields = null;

			IsVisible = _categories.Any(c => c.IsVisible);
		}

		private void OnFieldChanged(IFieldConfigurationModel field)
		{
			IsVisible = _categories.Any(c => c.IsVisible);

			// propagate the event
			if (this.FieldChangedDelegate != null)
				this.FieldChangedDelegate(field);
		}

		public void AddCategory(ICategoryConfiguration category)
		{
			Debug.Assert(category != null);

			// Delegates are immutable, so a category keeps the chain that existed when it was
			// added; a later += on FieldAddedDelegate does not reach categories that were already
			// attached.
			category.FieldAddedDelegate = this._fieldAddedDelegate;
			category.FieldChangedDelegate = this._internalFieldChangedDelegate;

			this._categories.Add(category);
		}

		#endregion

		#region IIslandCategoryGroupConfiguration

		public ICategoryConfiguration GetCategory(string categoryName)
		{
			// Find returns the first category whose name is equal under ordinal string comparison,
			// so a duplicated name resolves to the earlier category.
			var result = this._categories.Find(item => item.Name == categoryName);

			if (result == null)
				throw new ArgumentException(String.Format("The name [{0}] does not match any category group in group [{1}].", categoryName, this.Name));

			return result;
		}

		public IFieldValue<TValue> GetField<TValue>(IFieldAssociation association)
		{		
			// The association's Category string selects the category, and that category then
			// resolves the field itself; an unknown category throws before any field lookup.
			return GetCategory(association.Category).GetField<TValue>(association);
		}

		public void SetField<TValue>(IFieldAssociation association, TValue value)
        {
			GetCategory(association.Category).SetField(association, value);
		}

		public void Reset()
		{
			foreach (var category in this._categories)
				category.Reset();
		}

		public ICategoryGroupConfiguration Duplicate()
		{
			// The copy shares the same definition object, but each category is duplicated through
			// its own Duplicate. Adding the copies via AddCategory binds their delegates to the
			// new group rather than to this one. IsVisible and the drop settings are not carried
			// over.
			var duplicated = new CategoryGroupConfigurationModel(this._definition);
			foreach (var category in this._categories)
			{
				var duplicatedCategory = category.Duplicate();
				duplicated.AddCategory(duplicatedCategory);
			}

			return duplicated;
		}
        #endregion
        #region IDropCategoryGroupConfiguration

        /// <summary>
        /// The drop settings below are XmlIgnore, so they have to be set again after
        /// deserialization.
        /// </summary>
        [XmlIgnore]
        public int GlobalEmptySlotCount {
			get { return this._emptySlotCount; }
			set { this._emptySlotCount = value; }
		}

        [XmlIgnore]
        public bool NoExtendedRack
        {
            get { return this._noExtendedRack; }
            set { this._noExtendedRack = value; }
        }

        [XmlIgnore]
        public int MinimumDropNumber
		{
			get { return this._minimumDropNumber; }
			set { this._minimumDropNumber = value; }
		}

		[XmlIgnore]
		public string SelectedFirstRack { get; set; }

		[XmlIgnore]
		public string SelectedExtendedRack { get; set; }

		[XmlIgnore]
		public string SelectedHsbyLink { get; set; }

		public void RemoveEmptyAssociation()
        {
			// Drops categories whose Definition is null while keeping the order of the remaining
			// ones.
			this._categories.RemoveAll(c => c.Definition == null);
		}
		#endregion
	}
}
