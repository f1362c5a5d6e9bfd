/*
 * Describes a category with one extra member, the cable length list per segment, which maps each
 * segment to its selected product and gives a float TotalLength.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

public interface ICableLengthCategory : ICategoryConfiguration, ICategoryDefinition, IConfigurationItem, IDynamicPropertyList
{
   ICableSegmentListField CableLengthPerSegmentField { get; }
}
}
