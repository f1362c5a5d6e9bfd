/*
 * Segment-list field of IProductSelectionPerSegment entries, written under the XML type name
 * CableLengthList. The segment list and its XML form come from SegmentListFieldDataModelBase, and
 * the protected constructor lets InterSegmentProductSelectionFieldDataModel derive from it.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    [XmlType("CableLengthList")]
    public class ProductSelectionListFieldDataModel : SegmentListFieldDataModelBase<IProductSelectionPerSegment>
        ,IProductSelectionListField
    {
        protected ProductSelectionListFieldDataModel() { }
    }
}
