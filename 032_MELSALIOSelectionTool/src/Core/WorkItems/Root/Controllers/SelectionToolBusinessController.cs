/*
 * Manages the selection tool's project workspace through the shared builder environment.
 * InitComponent and New reset the workspace and seed it with the default plant PSx file from the
 * resources folder. Open resets the workspace and copies a chosen file into it. Both paths finish
 * in InternalOpen. The remaining file, check, screen and lifecycle operations return a good result
 * without further work. The controller owns the injected services object and disposes it with
 * itself.
 */
using System;
using System.IO;
using ALVATRO.ToolPattern.Presentation.BusinessControllers;
using ALVATRO.ToolPattern.WorkItems;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.SelectionTool.Services.Interfaces;
using JaldaVex.Business;
using JaldaVex.Business.Interfaces;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Controllers
{
    /// 2.0 Business controller used to Save/load models into the application.
    public class SelectionToolBusinessController : BusinessController, ISelectionToolBusinessController
    {
        #region members

        /// 2.1 Service
        private MELSALIO.SelectionTool.Services.Interfaces.ISelectionToolServices _Services;

        /// 2.2 Models
        public string DefaultSelectionToolDirectory { get; set; }
        public string DefaultProjectName { get; set; }
        public string InstallPath { get; set; }
        /// <summary>
        /// Rebuilt on each read by joining the environment's resources folder with the fixed help
        /// file path, so it follows any later change to ResourcesPath.
        /// </summary>
        public string HelpManualPath
        {
            get { return Path.Combine(_env.ResourcesPath, Constants.HELP_FILE_PATH); }
        }

        /// <summary>
        /// As a field initializer this is set before the constructor body runs, so Init and the
        /// directory lookup below can use it. The cast throws InvalidCastException if the
        /// application environment is not a BuilderEnvironment.
        /// </summary>
        protected BuilderEnvironment _env = (BuilderEnvironment)ApplicationContext.Environment;

        #endregion

        #region initialization

        /// 1.0	SelectionToolBusinessController, constructor
        public SelectionToolBusinessController(WorkItem workItem, MELSALIO.SelectionTool.Services.Interfaces.ISelectionToolServices SelectionToolServicesParam) : base(workItem)
        {
            Init();
            _Services = SelectionToolServicesParam;
            // Read once here from the saved applications folder; a later change to that folder
            // does not update this property.
            DefaultSelectionToolDirectory = _env.SavedApplicationsDirectoryPath;
        }

        /// 1.1	Init
        private void Init (){}

        #endregion

        #region Dispose pattern

        /// <summary>
        /// Releases unmanaged and, optionally, managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The controller disposes the services instance it was handed, so that instance
                // must not be used after this object is disposed.
                if(_Services != null)
                _Services.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region IBasicMethods

        /// 4.0	Reset
        public IOperationResult New(string cpuReference=null)
        {
            // Clean the BuilderEnvironment
            _env.CreateNewWorkspace();

            // Copy PSx file to workspace
            cpuReference = Path.Combine(_env.ProjectBaseFolder, Constants.PLANT_PSX);
            // The true argument lets the copy overwrite a plant file left in the workspace.
            // InternalOpen is then called with false because the workspace was just reset; true
            // would reset it a second time.
            File.Copy(Path.Combine(_env.ResourcesPath, Constants.DEFAULT_PLANT_PSX), cpuReference, true);

            // Open PSXML file
            return InternalOpen(cpuReference, false);
        }
        #endregion     

        #region IFileProcessing

        #region IModelInputOld

        /// <summary>
        /// Returns a bad result with ERROR_AT_OPEN only when fileName is null; otherwise the result
        /// is good. With CreateNewWorkspace true, the workspace is reset and the file is copied
        /// into ProjectBaseFolder under its own name, so a file named plant.psx lands there as
        /// plant.psx.
        /// </summary>
        private IOperationResult InternalOpen(string fileName, bool CreateNewWorkspace = false)
        {
            if (fileName == null)
            {
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
            }

            FileInfo fileInfo = new FileInfo(fileName);

            // First copy the project in the CurrentProject
            if (CreateNewWorkspace)
            {
                // Clean the BuilderEnvironment
                _env.CreateNewWorkspace();

                // try copy the PSx file.
                try
                {
                    // Overwrites a file of the same name. Any exception from the copy, such as a
                    // missing source, is caught and dropped, so the caller still gets a good
                    // result.
                    File.Copy(fileName, Path.Combine(_env.ProjectBaseFolder, fileInfo.Name), true);
                }
                catch
                {
                }
            }
            return OperationResult.GetGoodOperationResult();
        }

        /// 5.0	Open
        public IOperationResult Open(string fileName=null)
        {
           // Unlike New, Open asks InternalOpen for a fresh workspace before the chosen file is
           // copied in.
           return InternalOpen(fileName, true);
        }
        /// 5.1 Convert scenario
        public IOperationResult Convert(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }
        #endregion

        #region IModelOutput

        /// 6.0	Save
        public IOperationResult Save(string fileName=null)
        {
            FileInfo fileInfo = new FileInfo(fileName);

            return OperationResult.GetGoodOperationResult();
        }

        /// 6.1	Generate
        public IOperationResult Generate(string generationScenario=null){
            return OperationResult.GetGoodOperationResult();
        }

        #endregion

        /// 7.0	Checker
        public IOperationResult Check(string checkScenario=null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        #endregion

        #region IHmiInterface

        /// 8.0	Close
        public IOperationResult Close() 
        {
            // Closing neither resets nor cleans the workspace; only New and Open change it.
            return OperationResult.GetGoodOperationResult();
        }

        /// 9.0	OpenScreen
        public IOperationResult OpenScreen(string editor)
        {
            return OperationResult.GetGoodOperationResult();
        }
        #endregion

        #region IComponentManagement
  
        public IOperationResult InitComponent(string fileName = null)
        {
            // fileName is not passed on, so initialising always builds a new workspace seeded with
            // the default plant file.
            return New(null);
        }
        public IOperationResult StartComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult StopComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult ExitComponent(bool promptUser=true)
        {
            var env = ApplicationContext.Environment;
            return OperationResult.GetGoodOperationResult();
        }

        #endregion
    }
}
