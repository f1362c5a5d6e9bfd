/*
 * Holds one configuration category: its metamodel definition, its key, the group that owns it and
 * the fields built for it. The public constructor creates one field for each field definition in
 * the metamodel. It skips definitions that are limited to area interface types when the parent
 * group's area type is not among them. It also points each new field's ParentCategory back at this
 * object. When XML loading goes through the private constructor, the definition stays null and the
 * fields arrive through SerializableFields, whose setter restores each field's parent link.
 * Lookups go by field key: TryGetField reports a miss as false, GetField throws on a miss, and the
 * typed getters cast the boxed value that GetValue returns.
 */
#region AutoConfigurationModels

using System;
using System.Collections.Generic;
using System.Linq;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

using IScopedObject = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject;

#region AutoConfigurationModels.AutoConfiguration

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Category
{
    /// <summary>
    /// Category definition class
    /// </summary>
    [Serializable]
    public class CategoryConfigurationDataModel : ScopedObjectBase, ICategoryConfiguration
    {
        #region Constants

        private const string CATEGORYGROUP_AREA_CONFIGURATION = "AreaConfiguration";
        private const string CATEGORY_AREA_NAME = "AreaName";
        private const string CATEGORY_COMMENT = "AreaComment";
        private const string CATEGORY_FUTURE_EXTENSIONS = "FutureExtension";
        private const string CATEGORY_POWERSUPPLY = "PowerSupply";
        private const string CATEGORY_NETWORK_INTERFACE = "NetworkInterface";
        private const string CATEGORY_SEGMENT_CABLE_LENGTH = "CableLength";
        private const string CATEGORY_PREFERRED_ACCESSORIES = "PreferredAccessory";
        private const string CATEGORY_CANOPEN = "CANOPENInterface";

        public const string GENERATE_CONTROLLER_CATEGORY_X_FOR_DISTRIBUTED_AREA_CONFIGURATION = "Generate category \"{0}\" in distributed Area configuration";
        public const string GENERATE_AREA_NAME_CATEGORY = "Generate Area Name";
        public const string GENERATE_AREA_COMMENT_CATEGORY = "Generate Area Comment";
        public const string GENERATE_NETWORK_INTERFACE_CATEGORY = "Generate network interface";
        public const string GENERATE_POWER_SUPPLY_KIND_CATEGORY = "Generate power supply kind";
        public const string GENERATE_FUTURE_EXTENSIONS_CATEGORY = "Generate FutureExtensions";
        public const string GENERATE_PREFERED_ACCESSORIES_CATEGORY = "Generate prefered accessories";
        public const string GENERATE_CONTROLLER_DISTRIBUTED_CATEGORY_CABLE_LENGTH = "Generate Intersegment cable length in distributed Area configuration";
        public const string GENERATE_CONTROLLER_DISTRIBUTED_CABLE_LENGTH_SEGMENTCONTAINER = "Generate cable length for all segments of the category";
        public const string GENERATE_CONTROLLER_DISTRIBUTED_CATEGORY_X = "Generate distributed category \"{0}\"";
        public const string GENERATE_CONTROLLER_DISTRIBUTED_SEGMENTCONTAINER = "Generate all segments of the category";
        public const string GENERATE_CONTROLLER_DISTRIBUTED_MODULECONTAINER = "Generate all modules of the category";
        public const string GENERATE_CONTROLLER_DISTRIBUTED_MODULECANOPEN = "Generate module CANOPEN";

#endregion

        private readonly ICategoryMetaModel _definition;

        private string _key = null;

        private ICategoryGroupConfiguration _parentGroup;

        private List<IAbstractField> _fields;

#region Construction

        /// <summary>
        /// Constructor, instantiates the list of fields of the category
        /// </summary>
        public CategoryConfigurationDataModel(ICategoryGroupConfiguration parentGroup, ICategoryMetaModel definition)
        {
            // Assigned only here; the serialization constructor leaves the definition null.
            _definition = definition;

            _parentGroup = parentGroup;
            _fields = new List<IAbstractField>();

            foreach (IFieldMetaModel fieldDefinition in _definition.FieldDefinitions)
            {
                // A null AreaModelInterfaceTypes means the field applies to every area; otherwise
                // the field is kept only when that list holds the area's model interface type. For
                // example, if the list holds only typeof(ILocalAreaConfiguration) and the area's
                // type is typeof(IRemoteAreaConfiguration), the field is skipped. This step needs
                // _parentGroup.Area and its AreaDefinition to be set already.
                if ((null != fieldDefinition.AreaModelInterfaceTypes) && !fieldDefinition.AreaModelInterfaceTypes.Contains(_parentGroup.Area.AreaDefinition.ModelInterfaceType))
                {
                    continue;
                }

                IAbstractField fieldToBeAdded = fieldDefinition.CreateField();
                // The back link lets a field reach its category; it is not in the XML, so it must
                // be set both here and in the SerializableFields setter.
                fieldToBeAdded.ParentCategory = this;
                _fields.Add(fieldToBeAdded);
            }
        }

        /// <summary>
        /// Empty constructor for serialization
        /// </summary>
        private CategoryConfigurationDataModel()
        {
            // Empty constructor for serialization.
        }

#endregion

#region ICategoryDataModel Members

        [System.Xml.Serialization.XmlIgnore]
        public ICategoryMetaModel Definition
        {
            get { return _definition; }
        }

        /// <summary>
        /// The key is written as the XML attribute "Name".
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Name")]
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public ICategoryGroupConfiguration Group
        {
            get { return _parentGroup; }
            // Debug.Assert checks only in debug builds; in release builds a null group is stored
            // without complaint.
            set { System.Diagnostics.Debug.Assert((null != value)); _parentGroup = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public IEnumerable<IAbstractField> Fields
        {
            // Exposes the internal list itself, not a copy.
            get { return _fields; }
        }

        /// <summary>
        /// Typed as object[] so that XmlSerializer writes each "Field" element with the xsi:type of
        /// its concrete class, such as "Boolean", using the extra types registered by the
        /// serializer.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Field")]
        public object[] SerializableFields
        {
            get
            {
                return _fields.ToArray();
            }

            set
            {
                // Replaces the whole list. Cast throws InvalidCastException if any element is not
                // an IAbstractField.
                _fields = new List<IAbstractField>(value.Cast<IAbstractField>());
                foreach (var f in _fields)
                {
                    // ParentCategory is XmlIgnore, so the links have to be rebuilt after loading.
                    f.ParentCategory = this;
                }
            }
        }

        public IAbstractField GetField(string roleName)
        {
            IAbstractField field = null;

            if (!this.TryGetField(roleName, out field))
            {
                // The message names the category by its definition key, not by Key.
                throw new ArgumentException(string.Format("The specified name [{0}] does not match any field in category [{1}].", roleName, this._definition.Key));
            }

            return field;
        }

        public bool TryGetField(string roleName, out IAbstractField foundField)
        {
            // Find returns the first field whose key matches exactly, so when two fields share a
            // key the later one is never found.
            foundField = this._fields.Find(item => item.Key == roleName);

            return (null != foundField);
        }

        /// <summary>
        /// Returns the value of the specified field cast into desired value type.
        /// </summary>
        /// <typeparam name="ValueType_">Desired value type</typeparam>
        /// <param name="key">Key of the object</param>
        /// <returns>The object's value cast into desired value type</returns>
        public ValueType_ GetFieldValue<ValueType_>(string key)
        {
            IAbstractField field = GetField(key);
            System.Diagnostics.Debug.Assert((null != field));
            // The cast unboxes the stored value. A value of another type throws
            // InvalidCastException, and a null value cast to a value type throws
            // NullReferenceException.
            return (ValueType_)field.GetValue();
        }

        /// <summary>
        /// Returns the value of the specified field cast into desired value type if that field exists,
        /// default ValueType_ value otherwise.
        /// </summary>
        /// <typeparam name="ValueType_">Desired value type</typeparam>
        /// <param name="key">Key of the object</param>
        /// <returns>The object's value cast into desired value type</returns>
        public ValueType_ GetFieldValueOrDefault<ValueType_>(string key)
        {
            IAbstractField field = null;
            if (!TryGetField(key, out field))
            {
                // A missing field gives default(ValueType_), such as 0 for int or null for string.
                // A field that exists but holds a value of another type still throws on the cast
                // below.
                return default(ValueType_);
            }

            return (ValueType_)field.GetValue();
        }

        public bool ContainsField(string fieldKey)
        {
            // Uses the same exact key match as TryGetField.
            return _fields.Exists(field => field.Key == fieldKey);
        }

        public void Reset()
        {
            foreach (IAbstractField field in _fields)
            {
                // Each field goes back to its DefaultValue through ResetValue; the list itself and
                // its members stay the same.
                field.ResetValue();
            }
        }
#endregion
    };
}
#endregion
#endregion
