/*
 * Adds drop-level settings to a category group: an empty-slot count, a minimum drop number, a
 * no-extended-rack flag, and the selected first rack, Hsby link and extended rack as strings.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

public interface IDropCategoryGroupConfiguration : ICategoryGroupConfiguration, IConfigurationItem, IDynamicPropertyList
{
    int GlobalEmptySlotCount { get; set; }

    bool NoExtendedRack { get; set; }

    int MinimumDropNumber { get; set; }

    /// <summary>
    /// The three Selected values are plain settable strings, so nothing in this contract checks
    /// them.
    /// </summary>
    string SelectedFirstRack { get; set; }

    string SelectedHsbyLink { get; set; }

    string SelectedExtendedRack { get; set; }
}
}
