using MELSALIO.PSxBuilder.Interface.Catalog;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;
using System.Collections.Generic;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    /// <summary>
    /// Base model for primitive values as string, int, etc.
    /// </summary>
    /// <typeparam name="TValue">Type of primitive value.</typeparam>
    public abstract class PrimitiveFieldModelBase<TValue> :
        FieldValue<TValue>
    {
        protected PrimitiveFieldModelBase(IFieldAssociation association)
            : base(association)
        {
        }
        
        protected PrimitiveFieldModelBase():base()
        {
        }

        /// <summary>
        /// Saved as the XML attribute "Value". Both accessors are overridden: a property that overrides only its
        /// getter is read-only to the XmlSerializer, which then writes no "Value" and reads none back.
        /// </summary>
        [XmlAttribute("Value")]
        public override TValue Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }
        
        /// <summary>
        /// Null always passes. Any other value needs an association, and its text must match the
        /// meta-model expression when one is set.
        /// </summary>
        public override bool CheckValue(TValue value)
        {
            // Without an association, every non-null value is rejected.
            return value == null
                   ||
                   (Association != null
                   &&
                   (Association.MetaModel.Expression == null || Association.MetaModel.Expression.IsMatch(value.ToString())));
        }

        public override void CopyTo(IFieldValue<TValue> target)
        {
            base.CopyTo(target);
            target.Value = Value;
        }
    }
}
