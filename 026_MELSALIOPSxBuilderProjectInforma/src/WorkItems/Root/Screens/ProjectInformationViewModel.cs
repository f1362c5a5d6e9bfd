using System;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens.ViewModel;
using System.IO;
using MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Model;
using MELSALIO.PSxBuilder.Interface.Internal;
using MELSALIO.PSxBuilder.Resources;
using Constants = MELSALIO.PSxBuilder.Resources.Constants;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// View model for the project information model
    /// </summary>
    public class ProjectInformationViewModel : DefaultViewModel<ProjectInformationModel>
    {
        #region Private members
        /// <summary>
        /// View model of the project information data
        /// </summary>
        private ViewModel.ProjectInformationViewModel _ProjectInformationViewModel;
        /// <summary>
        /// Taken once from the application context when the instance is built.
        /// </summary>
        private IEnvironment env = ApplicationContext.Environment;
        #endregion

        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="modelView"></param>
        public ProjectInformationViewModel(SingleScreenController controller, ProjectInformationModel modelView)
            : base(controller, modelView)
        {
            // Instanciation of the Project Information view model
            _ProjectInformationViewModel = new ViewModel.ProjectInformationViewModel();
            // Preload of the information with the template
            Model.ProjectInformationModel model = new Model.ProjectInformationModel();
            // The default template is copied only when no project information file exists yet
            // in the project folder, so existing project information is kept and loaded.
            if (!File.Exists(Path.Combine(env.ProjectFolder, Constants.ProjectInformation_XML_FILE)))
                File.Copy(Path.Combine(env.ResourcesPath, Constants.ProjectInformation_DEFAULT_XML_FILE), Path.Combine(env.ProjectFolder, Constants.ProjectInformation_XML_FILE),true);
            model.Load(Path.Combine(env.ProjectFolder, Constants.ProjectInformation_XML_FILE));
            // The inner view model is filled from this local model instance, not from the one that
            // answers session events.
            _ProjectInformationViewModel.LoadDataModel(model.DataModel);
        }

        #region Exposed Methods
        /// <summary>
        /// Return instance of the Project Information view model
        /// </summary>
        public ViewModel.ProjectInformationViewModel ProjectInformationViewModelInstance
        {
            get { return _ProjectInformationViewModel; }
        }
        #endregion
    }
}
