#region Using Directives
using CommonServiceLocator;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel;
#endregion

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// The method that handles a request to navigate between main views.
    /// </summary>
    /// <param name="targetViewModelName">The name of the ViewModel to navigate to.</param>
    public delegate void NavigationRequestDelegate(string targetViewModelName);
}
