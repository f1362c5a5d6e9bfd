/*
 * View model for the main screen that pairs settings and data classes with an IMainController and
 * exposes the data's test field.
 */
using System.Windows;
using MELSALIO.Common.Utilities;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using Prism.Regions;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers;
using MELSALIO.PSxBuilder.Data;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;
using EventArgs = System.EventArgs;



namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens.Main
{
	public class MainViewModel : ViewModelBase<MainSettingsModelSerializerClass, MainModelSerializerClass, IMainController>
	{
	    /// <summary>
	    /// Creates its model view on MainModel.xml and initializes at once, so Data is ready after
	    /// construction.
	    /// </summary>
	    public MainViewModel(IMainController controller)
			: base(controller, new MainModelView(MainModelView.DEFAULT_FILE_NAME))
        { 
			Initialize(); 
		}

        /// <summary>
        /// Reads and writes Data.TestField directly, with no copy of its own.
        /// </summary>
        public string FieldTested
        {
            get { return Data.TestField; }
            set { Data.TestField = value; }
        }

	}
}
