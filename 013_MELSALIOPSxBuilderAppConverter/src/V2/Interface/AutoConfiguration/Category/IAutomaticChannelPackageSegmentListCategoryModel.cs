/*
 * Describes a category that exposes a generation-profile selection, a module-kind selection and a
 * segment list whose items are IAutomaticSegmentField, each a channel-package segment with its own
 * GlobalQuantity.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

public interface IAutomaticChannelPackageSegmentListCategoryModel : ICategoryConfiguration, ICategoryDefinition, IConfigurationItem, IDynamicPropertyList
{
    IStringSelectionField AutomaticGenerationProfileField { get; }
    
    ISegmentListField<IAutomaticSegmentField> SegmentListField { get; }

    IStringSelectionField IoModuleKindSelectionField { get; }
}
}
