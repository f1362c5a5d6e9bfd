using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    /// <summary>
    /// Represents the business object that contains all the data and operations related to a category regarding the product catalog scope.
    /// </summary>
    [XmlType("Category")]
    public abstract class CategoryConfigurationModel : DynamicPropertyList, ICategoryConfiguration
    {
        #region Fields

        /// <summary>
        /// Keyed by association, so two fields sharing one association cannot both be held; the
        /// second add fails and is rolled back in AddField.
        /// </summary>
        private Dictionary<IFieldAssociation, IFieldConfigurationModel> _fields = new Dictionary<IFieldAssociation, IFieldConfigurationModel>();
        private ICategoryDefinition _definition;

        FieldDelegate _fieldAddedDelegate;
        FieldDelegate _internalFieldChangedDelegate; // Triggert Update of FieldVisibility
        bool _isVisible;
        
        #endregion

        #region Constructor


        /// <summary>
        /// Used by XmlSerializer, which needs a parameterless constructor; the definition is then
        /// set through the Name setter during deserialization.
        /// </summary>
        protected CategoryConfigurationModel()
        {
            _isVisible = true;
            // Both delegates are bound to the virtual handlers here, so derived overrides of
            // OnFieldAdded and OnFieldChanged receive every add and change.
            _fieldAddedDelegate = new FieldDelegate(OnFieldAdded);
            _internalFieldChangedDelegate = new FieldDelegate(OnFieldChanged);
        }
        /// <summary>
        /// Initialize an instance of a <see cref="CategoryConfigurationModel"/>.
        /// </summary>
        /// <param name="definition">The definition of <see cref="ICategoryDefinition"/>.</param>
        public CategoryConfigurationModel(ICategoryDefinition definition) : this()
        {
            _definition = definition;
        }



        #endregion

        #region Properties

        [XmlIgnore]
        public ICategoryDefinition Definition
        {
            get { return _definition; }
        }

        public string[] Areas
        {
            get { return _definition.Areas; }
        }

        [XmlIgnore]
        public Type Interface
        {
            get { return _definition.Interface; }
        }

        // Deserialization only
        [XmlAttribute("Name")]
        public string Name
        {
            get { return _definition.Name; }
            set
            {
                try
                {
                    // Resolves the definition against the catalog for the current control-unit
                    // area, so that area must already be set when a category is read from XML.
                    _definition = CatalogManager.Instance.GetCatalog<PACCatalog>().GetCategoryMetaModelFrom(ControlUnitConfigurationModel.CurrentArea, value);
                    // The current category is published so the fields deserialized next can look
                    // up their own definitions within it.
                    ControlUnitConfigurationModel.CurrentCategory = _definition.Name;
                }
                catch (Exception)
                {
                    // An unknown name leaves the definition null or unchanged; later property
                    // reads that go through the definition would then throw.
                    ApplicationContext.Logger.Error(string.Format("Category {0} is not recognized by the catalog", value));
                }
            }
        }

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

        /// <summary>
        /// Store the configured fields by field association.
        /// </summary>
        [XmlIgnore]
        public IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields
        {
            get { return _fields; }
        }

        // Serialization only
        /// <summary>
        /// Store serializable fields only.
        /// </summary>

        [XmlElement(typeof(Field.ProductSelectorFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.ChannelPackageListFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.ProductPackageFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.StringFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.StringSelectionFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.BooleanFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.IntegerFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.ProductPackageSelectionFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.CableSegmentListFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.ChannelPackageSegmentListFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.AutomaticChannelPackageSegmentListFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.ProductPackageListFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.ProductPackageSegmentListFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.CanOpenChannelPackageSegmentListFieldModel))]
        [XmlElement(typeof(ProductCatalog.Field.ChannelPackageFieldModel))]
        public object[] SerializableFields
        {
            get
            {
                // Only fields whose meta model is serialized are written; the rest are expected to
                // be recreated by other means when loading.
                return _fields.Where(item => item.Value.Association.MetaModel.IsSerialized)
                   .Select(pair => pair.Value)
                   .ToArray();
            }
            set
            {
                // XmlSerializer may assign null when no field elements are present.
                if (value == null) return;

                // Fields without an association are dropped, since the association is the
                // dictionary key.
                foreach (var @field in value.Cast<IFieldConfigurationModel>().Where(@field => @field.Association != null))
                    AddField(@field);
            }
        }



        /// <summary>
        /// Indicates whether all serialized fields hold their default values.
        /// </summary>
        [XmlIgnore]
        public bool IsDefault
        {
            get {
                // Non-serialized fields never make a category non-default, because their values
                // are not saved.
                return _fields.Values.All(item => item.IsDefault || !item.Association.MetaModel.IsSerialized);                    
            }
        }

        /// <summary>
        /// When a field is set or configured.
        /// </summary>
        [XmlIgnore]
        public FieldDelegate FieldAddedDelegate
        {
            get { return _fieldAddedDelegate; }
            // Setting appends a handler with += rather than replacing the existing ones; assigning
            // null leaves the current handlers in place.
            set { _fieldAddedDelegate += value; }
        }

        /// <summary>
        ///     Gets or Sets if the Category is visible.
        /// </summary>
        [XmlIgnore]
        public bool IsVisible
        {
            get
            {
                // A category with no fields, or with only hidden fields, reports invisible even
                // when it was set visible.
                var hasVisibleField = _fields.Values.Any(f => f.IsVisible);
                return hasVisibleField && _isVisible;
            }
            set { _isVisible = value; }
        }

        /// <summary>
        /// ChangedDelegate supported by the Parent Object
        /// </summary>
        [XmlIgnore]
        public FieldDelegate FieldChangedDelegate { get; set; }

        /// <summary>
        /// The method to Register in the InternalQuantityField.
        /// </summary>
        [XmlIgnore]
        public FieldDelegate InternalFieldChangedDelegate
        {
            get { return _internalFieldChangedDelegate; }
        }

        #endregion

        #region Public

        /// <summary>
        /// Add a new field to the category.
        /// </summary>
        /// <param name="field">The <see cref="IFieldConfigurationModel"/> to add.</param>
        public void AddField(IFieldConfigurationModel field)
        {
            try
            {
                // Register delegate
                field.ChangedDelegate = _internalFieldChangedDelegate;

                // Add throws on a duplicate association, and the catch block below rolls the
                // addition back.
                _fields.Add(field.Association, field);
                
                // The add handler runs after the field is stored, so it sees the new field in
                // Fields.
                if(_fieldAddedDelegate != null)
                    _fieldAddedDelegate(field);
            
            }catch (Exception)
            {
                // If an excpetion has arisen, deregister the delegate
                if (field.ChangedDelegate != null)
                    field.ChangedDelegate = null;

                // If the add handler throws, the field is already stored and is removed here; if
                // Add itself failed on a duplicate, the existing field with that association is
                // kept.
                IFieldConfigurationModel storedField;
                if (_fields.TryGetValue(field.Association, out storedField) && ReferenceEquals(storedField, field))
                    _fields.Remove(field.Association);

                ApplicationContext.Logger.Error(string.Format("The field {0} could not be added", field.Association.Field));
            }
        }

        public IFieldValue<TValue> GetField<TValue>(IFieldAssociation association)
        {
            // The lookup uses only the field name of the association, not the whole association.
            var field = GetField(association.Field) as IFieldValue<TValue>;
            if (field == null)
            {
                throw new ArgumentException(string.Format("The field [{0}] is not of type [{1}].", association.Field, _definition.Name));
            }
            return field;
        }        
       

        public IFieldConfigurationModel GetField(string fieldName)
        {
            IFieldConfigurationModel field = null;
            if (!TryGetField(fieldName, out field))
            {
                throw new ArgumentException(string.Format("The specified name [{0}] does not match any field in category [{1}].", fieldName, _definition.Name));
            }
            return field;
        }


        ///<summary>
        /// Set the value of a field.
        ///</summary>
        ///<typeparam name="TValue">Type of the value of the field.</typeparam>
        ///<param name="association">Name of the field.</param>
        ///<param name="value">Value of the field.</param>
        ///<exception cref="ArgumentException">If the type doesn't correspond to the field type or if is a read-only field.</exception>
        public void SetField<TValue>(IFieldAssociation association, TValue value)
        {
            GetField<TValue>(association).Value = value;
        }

        public bool TryGetField(string roleName, out IFieldConfigurationModel foundField)
        {
            // SingleOrDefault throws if two stored fields share the same field name.
            foundField = _fields.Values.SingleOrDefault(item => item.Association.Field == roleName);
            return foundField != null;
        }

        public TValue GetFieldValue<TValue>(string key)
        {
            IFieldConfigurationModel field = this.GetField(key);
            return (field as IFieldValue<TValue>).Value;
        }

        public TValue GetFieldValueOrDefault<TValue>(string key)
        {
            IFieldConfigurationModel field = null;
            // Returns the default value only when the field is missing; a field of another value
            // type causes a NullReferenceException.
            if (!TryGetField(key, out field)) return default(TValue);
            return (field as IFieldValue<TValue>).Value;
        }

        public bool ContainsField(string fieldKey)
        {
            return _fields.Values.Any(field => field.Association.Field == fieldKey);
        }

        public void Reset()
        {
            foreach (var field in _fields.Values){
                field.Reset();
            }
        }

        public void CopyTo(ICategoryConfiguration destination)
        {
            foreach (var field in _fields.Values){
                // Duplicate is given a null association; AddField on the destination then depends
                // on the copy's Association for its key.
                var destinationField = field.Duplicate((IFieldAssociation)null);
                destination.AddField(destinationField);
            }
        }

        #endregion

        #region Protected

        /// <summary>
        /// This method is executed after the addition of a field in the current.
        /// </summary>
        /// <param name="field">The newly defined field.</param>
        protected virtual void OnFieldAdded(IFieldConfigurationModel field){

            // IsVisible stores an own flag that the getter also ANDs with field visibility, so a
            // category once hidden this way stays hidden until reset.
            IsVisible = _fields.Values.Any(f => f.IsVisible);

        }

        /// <summary>
        /// This method is executed after a field has been changed in the current.
        /// </summary>
        /// <param name="field">The new field.</param>
        protected virtual void OnFieldChanged(IFieldConfigurationModel field)
        {
            IsVisible = _fields.Values.Any(f => f.IsVisible);
            
            if (FieldChangedDelegate != null)
                FieldChangedDelegate(field);
        }

        #endregion

        #region Abstract Methods

        public abstract ICategoryConfiguration Duplicate();

        #endregion

    }

}
