/*
 * Describes a category that exposes three typed fields: an integer global count, a string
 * selection for the generation profile, and a package list of channel packages.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

/// <summary>
/// The interface for the Automatic TOR Category view model. 
/// </summary>
public interface IAutomaticChannelPackageListCategoryModel : ICategoryConfiguration, ICategoryDefinition, IConfigurationItem, IDynamicPropertyList
{   
    IIntegerField GlobalCountField { get; }

    IStringSelectionField AutomaticGenerationProfileField { get; }

    /// <summary>
    /// The list is typed to IChannelPackage, so it holds no other package kind.
    /// </summary>
    IPackageListField<IChannelPackage> ProductCountList { get; }
}
}
