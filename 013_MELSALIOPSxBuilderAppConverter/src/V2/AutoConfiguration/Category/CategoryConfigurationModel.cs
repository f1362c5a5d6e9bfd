/*
 * Holds one configuration category: a definition resolved from the catalog and a set of field
 * models keyed by their association. The category name and the fields marked as serialized are
 * written to and read from XML. Fields enter only through AddField, which routes each field's
 * change notifications to OnFieldChanged and then raises the field-added delegate, whose first
 * target is OnFieldAdded. Subclasses override these two hooks to cache specific fields and react
 * to them. OnFieldChanged recomputes visibility and forwards the field to FieldChangedDelegate,
 * while name lookups, typed value access, reset and copying all work over the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category
{
    [XmlType("Category")]
    public abstract class CategoryConfigurationModel : DynamicPropertyList, ICategoryConfiguration 
    {
        /// <summary>
        /// Keyed by the association object, so two fields with different associations but the same
        /// role name can both be stored; lookups by name then find both.
        /// </summary>
        private readonly Dictionary<IFieldAssociation, IFieldConfigurationModel> _fields = new Dictionary<IFieldAssociation, IFieldConfigurationModel>();

        private ICategoryDefinition _definition;
        private FieldDelegate _fieldAddedDelegate;
        private FieldDelegate _internalFieldChangedDelegate;

        /// <summary>
        /// Explicit visibility flag; IsVisible also requires at least one visible field.
        /// </summary>
        private bool _isVisible;
        public abstract ICategoryConfiguration Duplicate();

        protected CategoryConfigurationModel()
        {
            this._isVisible = true;
            // Both delegates point to the virtual hooks, so overrides in subclasses receive the
            // notifications.
            this._fieldAddedDelegate = new FieldDelegate(this.OnFieldAdded);
            this._internalFieldChangedDelegate = new FieldDelegate(this.OnFieldChanged);
        }

        /// <summary>
        /// Sets the definition directly; the parameterless constructor leaves it null until the
        /// Name setter resolves it.
        /// </summary>
        public CategoryConfigurationModel(ICategoryDefinition definition) : this()
        {
            this._definition = definition;
        }

        [XmlIgnore]
        public ICategoryDefinition Definition
        {
            get
            {
                return this._definition;
            }
        }
        #region ICategoryMetaModelDefinition Members

        public string[] Areas
        {
            get
            {
                return this._definition.Areas;
            }
        }

        [XmlIgnore]
        public Type Interface
        {
            get
            {
                return this._definition.Interface;
            }
        }

        /// <summary>
        /// Serialized as the category's attribute; on deserialization, setting it looks the
        /// definition up again.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                Debug.Assert(this._definition != null);
                return this._definition.Name;
            }

            set
            {
                try
                {
                    // Resolves the definition against the area currently being read, then
                    // publishes this category's name as the current one; if this throws, the error
                    // is logged and not rethrown.
                    this._definition = CatalogManager.Instance.GetCatalog<PACCatalog>().GetCategoryMetaModelFrom(ControlUnitConfigurationModel.CurrentArea, value);
                    ControlUnitConfigurationModel.CurrentCategory = this._definition.Name;
                }
                catch (Exception)
                {
                    ApplicationContext.Logger.Error(String.Format("Category {0} is not recognized by the catalog", value));
                }

            }
        }

        [XmlIgnore]
        public string ShortDescription
        {
            get
            {
                return this._definition.ShortDescription;
            }
        }

        [XmlIgnore]
        public string LongDescription
        {
            get
            {
                return this._definition.LongDescription;
            }
        }

        [XmlIgnore]
        public string Tooltip
        {
            get
            {
                return this._definition.Tooltip;
            }
        }
        #endregion

        #region ICategoryConfiguration Members

        [XmlIgnore]
        public IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields
        {
            get
            {
                return this._fields;
            }
        }

        /// <summary>
        /// Each attribute maps one concrete field type to its own XML element, which lets the
        /// serializer write and read the mixed array; a field type not listed here cannot
        /// round-trip.
        /// </summary>
        [XmlElement(typeof(AutomaticChannelPackageSegmentListFieldModel))]
        [XmlElement(typeof(BooleanFieldModel))]
        [XmlElement(typeof(IntegerFieldModel))]
        [XmlElement(typeof(ProductPackageFieldModel))]
        [XmlElement(typeof(ProductPackageListFieldModel))]
        [XmlElement(typeof(ChannelPackageSegmentListFieldModel))]
        [XmlElement(typeof(ProductPackageSegmentListFieldModel))]
        [XmlElement(typeof(CanOpenChannelPackageSegmentListFieldModel))]
        [XmlElement(typeof(ProductPackageSelectionFieldModel))]
        [XmlElement(typeof(CableSegmentListFieldModel))]
        [XmlElement(typeof(ChannelPackageListFieldModel))]
        [XmlElement(typeof(ChannelPackageFieldModel))]
        [XmlElement(typeof(StringFieldModel))]
        [XmlElement(typeof(StringSelectionFieldModel))]
        [XmlElement(typeof(ProductSelectorFieldModel))]
        public object[] SerializableFields
        {
            get
            {
                // Only fields whose metamodel is flagged IsSerialized are written.
                return
                    this._fields.Where(item => item.Value.Association.MetaModel.IsSerialized)
                        .Select(pair => pair.Value)
                        .ToArray();
            }

            set
            {
                if (value == null)
                    return;

                // Each element must implement IFieldConfigurationModel or Cast throws; elements
                // without an association are skipped, and the rest go through AddField as if added
                // in code.
                foreach (IFieldConfigurationModel field in value.Cast<IFieldConfigurationModel>())
                {
                    if (field.Association != null)
                        this.AddField(field);
                }
            }
        }

        [XmlIgnore]
        public bool IsDefault
        {
            get
            {
                // True when every serialized field still has its default value; unserialized
                // fields are ignored, and a category with no fields counts as default.
                return this._fields.Values.All(item => item.IsDefault || !item.Association.MetaModel.IsSerialized);
            }
        }

        [XmlIgnore]
        public FieldDelegate FieldAddedDelegate
        {
            get
            {
                return this._fieldAddedDelegate;
            }

            set
            {
                // Combines the given delegate with the existing one instead of replacing it, so
                // OnFieldAdded stays first and handlers accumulate; assigning null leaves the list
                // unchanged.
                this._fieldAddedDelegate += value;
            }
        }

        [XmlIgnore]
        public bool IsVisible
        {
            get
            {
                // False for a category without fields, whatever the flag says.
                return this._fields.Values.Any(f => f.IsVisible) && this._isVisible;
            }

            set
            {
                this._isVisible = value;
            }
        }

        [XmlIgnore]
        public FieldDelegate FieldChangedDelegate
        {
            // Outside listener, invoked from OnFieldChanged after visibility has been recomputed.
            get;
            set;
        }

        [XmlIgnore]
        public FieldDelegate InternalFieldChangedDelegate
        {
            get
            {
                return this._internalFieldChangedDelegate;
            }
        }

        public void AddField(IFieldConfigurationModel field)
        {
            Debug.Assert(field != null);

            bool added = false;
            try
            {
                // Wired before the field is stored, so changes made by field-added handlers are
                // already reported to this category.
                field.ChangedDelegate = this._internalFieldChangedDelegate;
                // Dictionary.Add throws on a duplicate association, which goes to the catch with
                // nothing stored.
                this._fields.Add(field.Association, field);
                added = true;

                // Handlers run after the field is in the dictionary; if any of them throws, the
                // catch removes the field again, so a failing handler undoes the addition.
                if (this._fieldAddedDelegate != null)
                    this._fieldAddedDelegate(field);
            }
            catch (Exception)
            {
                // Rolls back the wiring so the field no longer reports changes here; the error is
                // logged rather than rethrown.
                if (field.ChangedDelegate != null)
                    field.ChangedDelegate = null;

                if (added && this._fields.ContainsKey(field.Association))
                    this._fields.Remove(field.Association);

                ApplicationContext.Logger.Error(String.Format("The field {0} could not be added", field.Association.Field));
            }
        }

        public IFieldValue<TValue> GetField<TValue>(IFieldAssociation association)
        {
            // Looks the field up by role name, not by the association key, then requires it to
            // expose values of TValue; for example, asking for string on a field that holds int
            // throws ArgumentException.
            IFieldValue<TValue> result = this.GetField(association.Field) as IFieldValue<TValue>;
            if (result == null)
            {
                throw new ArgumentException(string.Format("The field [{0}] is not of type [{1}].", association.Field, this._definition.Name));
            }
            return result;
        }

        public IFieldConfigurationModel GetField(string fieldName)
        {
            IFieldConfigurationModel result;
            if (!this.TryGetField(fieldName, out result))
            {
                throw new ArgumentException(string.Format("The specified name [{0}] does not match any field in category [{1}].", fieldName, this._definition.Name));
            }
            return result;
        }

        public void SetField<TValue>(IFieldAssociation association, TValue value)
        {
            this.GetField<TValue>(association).Value = value;
        }

        public bool TryGetField(string roleName, out IFieldConfigurationModel foundField)
        {
            // SingleOrDefault throws InvalidOperationException if two fields share the role name.
            foundField = this._fields.Values.SingleOrDefault(item => item.Association.Field == roleName);
            return foundField != null;
        }

        public TValue GetFieldValue<TValue>(string key)
        {
            IFieldConfigurationModel field = this.GetField(key);

            Debug.Assert(field != null);

            return (field as IFieldValue<TValue>).Value;
        }

        public TValue GetFieldValueOrDefault<TValue>(string key)
        {
            IFieldConfigurationModel field = null;
            // A missing field gives default(TValue), for example 0 for int or null for string; a
            // field that exists is read as in GetFieldValue.
            if (!this.TryGetField(key, out field)) return default(TValue);

            return (field as IFieldValue<TValue>).Value;
        }

        public bool ContainsField(string fieldKey)
        {
            return this._fields.Values.Any(field => field.Association.Field == fieldKey);
        }

        public void Reset()
        {
            foreach (IFieldConfigurationModel fieldModel in this._fields.Values) fieldModel.Reset();
        }

        public void CopyTo(ICategoryConfiguration destination)
        {
            foreach (var field in this._fields.Values)
            {
                // Each field is duplicated with a null argument and added through the
                // destination's AddField, so the destination wires its own change delegate and
                // runs its own field-added hooks.
                var duplicated = field.Duplicate(null);
                destination.AddField(duplicated);
            }
        }

        #endregion

        protected virtual void OnFieldAdded(IFieldConfigurationModel field)
        {
            // Writes through the IsVisible setter, so an earlier explicit IsVisible = false is
            // overwritten each time a field is added or changed.
            this.IsVisible = this._fields.Values.Any(f => f.IsVisible);
        }

        protected virtual void OnFieldChanged(IFieldConfigurationModel field)
        {
            this.IsVisible = this._fields.Values.Any(f => f.IsVisible);

            if (this.FieldChangedDelegate != null)
                this.FieldChangedDelegate(field);
        }
    }
}
