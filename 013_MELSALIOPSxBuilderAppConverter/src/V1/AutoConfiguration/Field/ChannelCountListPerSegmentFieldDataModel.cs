/*
 * Declares a segment-list field whose segments are IProductCountListPerSegment entries, written
 * under the XML type name DistributedChannelCountList. SegmentListFieldDataModelBase supplies all
 * of its storage and segment handling.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    [XmlType("DistributedChannelCountList")]
    public class ChannelCountListPerSegmentFieldDataModel : SegmentListFieldDataModelBase<IProductCountListPerSegment>
        ,IProductCountListPerSegmentField
    {
        protected ChannelCountListPerSegmentFieldDataModel() { }
    }
}
