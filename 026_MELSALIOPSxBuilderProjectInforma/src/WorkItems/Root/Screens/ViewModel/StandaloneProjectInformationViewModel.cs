/*
 * Defines a view model with no data of its own whose header label is always the fixed text
 * "Project summary". Its parameterless constructor only calls the base constructor.
 */
using System.Windows;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens.ViewModel
{
    public class StandaloneProjectInformationViewModel : GenericViewModel<object>
    {
        #region Properties
        public override string HeaderDisplayLabel
        {
	        get
	        {
                return "Project summary";
	        }
        }

        #endregion Properties

        #region CTOR

        /// <summary>
        /// User controlled constructor.
        /// </summary>
        public StandaloneProjectInformationViewModel() 
            : base()
        {
        }

        #endregion CTOR
    }
}
