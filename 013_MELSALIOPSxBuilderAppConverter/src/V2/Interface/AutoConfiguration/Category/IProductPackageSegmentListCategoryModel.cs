/*
 * Describes a category whose only extra member is a segment list of segment fields over
 * IProductPackage.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

/// <summary>
/// The interface for the TOR Package category view model.
/// </summary>
public interface IProductPackageSegmentListCategoryModel : ICategoryConfiguration, ICategoryDefinition, IConfigurationItem, IDynamicPropertyList
{

    /// <summary>
    /// Getter only, so callers cannot replace the list object through this interface.
    /// </summary>
    ISegmentListField<ISegmentField<IProductPackage>> SegmentListField { get; }

}
}
