using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/
    public interface INavigationViewModel 
    {
        /// <summary>
        /// Retrieve the reference to a viewModel based on its name
        /// </summary>
        /// <param name="viewModelAsString"></param>
        /// <returns></returns>
        ViewModel RetrieveViewModel(String viewModelAsString);

        /// <summary>
        /// Entry point to navigation when switching to another view model
        /// </summary>
        /// <param name="viewModelAsString"></param>
        void Navigate(string viewModelAsString);

        /// <summary>
        /// Contains the names of the viewmodel and whether or not they are 
        /// currently active
        /// </summary>
        Dictionary<ViewModel, bool> ViewModelSelectedDictionary { get; }
    }
    /*************************************************/
}
