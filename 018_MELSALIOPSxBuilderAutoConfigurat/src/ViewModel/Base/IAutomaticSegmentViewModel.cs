/*
 * Contract for a view model of an automatic segment, with a count and a choice among option
 * strings.
 */
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base
{
    public interface IAutomaticSegmentViewModel: ISegmentViewModel<IAutomaticSegmentField>, ISegmentViewModel
    {
        int Count { get; set; }
	    string[] AvailableOptions { get; set; }
	    string SelectedOption { get; set; }
    }
}
