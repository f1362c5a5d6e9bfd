/*
 * Holds a list of automatic segment fields and builds each new segment as an
 * AutomaticSegmentFieldModel bound to the same association. The list reports the available
 * products of its first segment and ignores any assignment to them. Duplicate creates a fresh
 * instance and lets the base CopyTo fill in the segments.
 */
using System.Linq;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    public class AutomaticChannelPackageSegmentListFieldModel
            : SegmentListFieldModelBase<IAutomaticSegmentField>, IAutomaticChannelPackageSegmentListField
    {
        public AutomaticChannelPackageSegmentListFieldModel(IFieldAssociation association)
            : base(association)
        { }

        protected AutomaticChannelPackageSegmentListFieldModel()
        { }
        
        /// <summary>
        /// Gets or sets the list of available products.
        /// </summary>
        [XmlIgnore()]
        public override IEnumerable<IProduct> AvailableProducts
        {
            get {
                // With no segments there is nothing to read products from, so null is returned
                // rather than an empty sequence.
                if (Value.Count() == 0)
                {
                    return null;
                }

                return Value.ElementAt(0).AvailableProducts;
            }
            // Assignments are dropped, because the products are read from the segments.
            set { /* not needed */ }
        }

        protected override IAutomaticSegmentField CreateEmptySegment()
        {
            // The base class calls this whenever it needs a blank segment, including from
            // Initialize while the object is still being constructed.
            return new AutomaticSegmentFieldModel(Association);
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The association argument is not used: the copy is bound to this field's own
            // Association, and CopyTo then copies the segments.
            AutomaticChannelPackageSegmentListFieldModel newField
                = new AutomaticChannelPackageSegmentListFieldModel(Association);
            CopyTo(newField);
            return newField;
        }
    }
    
}
