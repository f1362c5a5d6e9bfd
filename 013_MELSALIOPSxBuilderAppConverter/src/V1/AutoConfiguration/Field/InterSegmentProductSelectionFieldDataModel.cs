/*
 * Reuses the per-segment product selection list as it is, under the XML type name
 * InterSegmentList. The only thing it adds is the IInterSegmentProductSelectionField interface, so
 * it can be handled separately from a plain selection list.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    [XmlType("InterSegmentList")]
    public class InterSegmentProductSelectionFieldDataModel : ProductSelectionListFieldDataModel
        ,IInterSegmentProductSelectionField
    {
        private InterSegmentProductSelectionFieldDataModel() { }
    }
}
