/*
 * Display holder pairing a device type label with its profile count as text.
 */
namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class DeviceTypeSummaryViewModel : MELSALIO.Common.Utilities.GenericViewModel<object>
    {
        public string DeviceTypeLabel { get; set; }
        public string ProfileCount { get; set; }
    }
}
