#region AutoConfigurationModels

using System;
using System.Xml;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    /// <summary>
    /// Base class for all managed fields, responsible of observable instance retrieval.
    /// </summary>
    public abstract class FieldDataModelBase : ScopedObjectBase, IAbstractField, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the data field.
        /// </summary>
        /// <param name="fieldDefinition">Definition of the data field</param>
        protected FieldDataModelBase(IFieldMetaModel fieldDefinition)
        {
            // The key is copied from the definition at creation; deserialized fields get it from
            // the Name attribute instead.
            _key = fieldDefinition.Key;
            _definition = fieldDefinition;
        }

        /// <summary>
        /// Empty Constructor for Serialization purpose
        /// </summary>
        protected FieldDataModelBase()
        {
        }
        #region IField Members

        private string _key = null;
        /// <summary>
        /// Stays null for fields built by the parameterless constructor during XML loading.
        /// </summary>
        private IFieldMetaModel _definition = null;
        private ICategoryConfiguration _parentCategory = null;

        /// <summary>
        /// Access to the key
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Name")]
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        /// <summary>
        /// Not serialized; the owning category's SerializableFields setter sets it again after
        /// loading.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ICategoryConfiguration ParentCategory
        {
            get { return _parentCategory; }
            set { _parentCategory = value; }
        }

        public abstract System.Type GetValueType();

        /// <summary>
        /// Return an observable instance of this object.
        /// </summary>
        /// <returns>Unboxed class instance</returns>
        public abstract object GetValue();

        /// <summary>
        /// Set a value
        /// </summary>
        /// <param name="value">The value to set</param>
        public abstract void SetValue(object value);

        /// <summary>
        /// Reset a value with its constructor default one
        /// </summary>
        public abstract void ResetValue();
        #endregion

        #region ICloneable
        /// <summary>
        /// Clone the Field
        /// </summary>
        public abstract object Clone();
        #endregion
    }
}
#endregion
