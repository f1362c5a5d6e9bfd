/*
 * Free-text configuration field built on PrimitiveFieldModelBase<string> and serialised under the
 * XML type name String.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field;
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType("String")]
    public class StringFieldModel :
        PrimitiveFieldModelBase<string>,
        Interface.AutoConfiguration.Field.IStringField
    {
        public StringFieldModel(IFieldAssociation association)
            : base(association)
        { }

        /// <summary>
        /// Parameterless constructor that leaves the association unset; derived classes can reach
        /// it.
        /// </summary>
        protected StringFieldModel()
        { }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The copy keeps this field's Association and takes the base state through CopyTo.
            StringFieldModel copy = new StringFieldModel(Association);
            CopyTo(copy);
            return copy;
        }
    }
}
