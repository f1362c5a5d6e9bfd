/*
 * Navigation contract addressing view models by string: one call navigates, another retrieves the
 * view model, and a dictionary flags which are selected.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace MELSALIO.PSxBuilder.Interface.Helpers
{
    public interface INavigationViewModel
    {
        Dictionary<ViewModel, bool> ViewModelSelectedDictionary { get; }

        void Navigate(string viewModelAsString);

        ViewModel RetrieveViewModel(string viewModelAsString);
    }
}
