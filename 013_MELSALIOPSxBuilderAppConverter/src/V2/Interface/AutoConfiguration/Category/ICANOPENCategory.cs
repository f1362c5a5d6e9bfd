/*
 * Describes a category that adds just one member to ICategoryConfiguration: a SegmentListField of
 * type ICanOpenChannelPackageSegmentListField.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

/// <summary>
/// The interface for the CANOPEN Category view model. 
/// </summary>
public interface ICANOPENCategory : ICategoryConfiguration, ICategoryDefinition, IConfigurationItem, IDynamicPropertyList
{
        /// <summary>
        /// Getter only, so callers cannot replace the field object through this interface.
        /// </summary>
        ICanOpenChannelPackageSegmentListField SegmentListField { get; }
}
}
