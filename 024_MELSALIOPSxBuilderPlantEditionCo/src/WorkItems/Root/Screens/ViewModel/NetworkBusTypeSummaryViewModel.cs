/*
 * Display holder pairing a network bus type label with its count as text.
 */
namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class NetworkBusTypeSummaryViewModel : MELSALIO.Common.Utilities.GenericViewModel<object>
    {
        public string Label { get; set; }
        public string Count { get; set; }
    }
}
