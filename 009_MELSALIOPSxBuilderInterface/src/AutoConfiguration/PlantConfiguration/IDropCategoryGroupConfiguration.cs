/*
 * Category group with drop settings: a global empty slot count, a minimum drop number, a
 * NoExtendedRack switch, and selected first rack, HSBY link and extended rack names.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration
{
    public interface IDropCategoryGroupConfiguration : ICategoryGroupConfiguration
    {
        int GlobalEmptySlotCount { get; set; }
        bool NoExtendedRack { get; set; }
        int MinimumDropNumber { get; set; }
        string SelectedFirstRack { get; set; }
        string SelectedHsbyLink { get; set; }
        string SelectedExtendedRack { get; set; }
    }
}
