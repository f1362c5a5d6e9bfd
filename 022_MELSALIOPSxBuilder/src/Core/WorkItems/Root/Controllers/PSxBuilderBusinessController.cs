/*
 * Drives the builder's project lifecycle by forwarding to a PSxBuilderModel through IModel, with
 * every file kept in the BuilderEnvironment's project base folder. New and Open both end in
 * InternalOpen, which records the file and loads the copy held in the workspace; New first copies
 * the bundled default plant file there. Save, Convert, Generate and Check pass through to the
 * model. ExitComponent saves the plant file back into the workspace, and Dispose releases the
 * injected services.
 */
using System;
using MELSALIO.PSxBuilder.Services.Interfaces;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.BusinessControllers;
using MELSALIO.PSxBuilder.ConfigurationBuilder;
using MELSALIO.PSxBuilder.Data;
using MELSALIO.Common.Utilities;
using ErrorEnum = MELSALIO.Common.Interface.Application.ErrorEnum;
using IModel = MELSALIO.Common.Interface.Model.IModel;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Utilities;
using System.IO;
using System.Xml.Serialization;
using EventArgs = MELSALIO.Common.Utilities.EventArgs;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.Workbench.Shell.ToolBars;
using MELSALIO.PSxBuilder.Resources;
using FileEventArgs = MELSALIO.Common.Utilities.FileEventArgs;
using IOperationResult = MELSALIO.Common.Interface.Application.IOperationResult;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Interface.Catalog;
using BuilderEnvironment = MELSALIO.PSxBuilder.Utilities.BuilderEnvironment;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers
{

    public class PSxBuilderBusinessController : BusinessController, IPSxBuilderBusinessController
    {
        /// <summary>
        /// Injected at construction and disposed together with this controller.
        /// </summary>
        private IPSxBuilderServices _Services;
        protected readonly IConfigurationBuilder ConfBuilder;

        public string DefaultPSxBuilderDirectory { get; set; }
        
        public string DefaultProjectName { get; set; }
        
        public string InstallPath { get; set; }
        
        /// <summary>
        /// Built from the environment's resources folder each time it is read, never cached.
        /// </summary>
        public string HelpManualPath
        {
            get { return Path.Combine(_env.ResourcesPath, Constants.HELP_FILE_PATH); }
        }

        private PSxBuilderModel _model;
        private FileInfo _currentFileInfo;

        /// <summary>
        /// Field initializers run before the constructor body, so _env is ready when
        /// SavedApplicationsDirectoryPath is read below; the cast throws InvalidCastException if
        /// the application environment is not a BuilderEnvironment.
        /// </summary>
        protected BuilderEnvironment _env = (BuilderEnvironment) ApplicationContext.Environment;

        public PSxBuilderBusinessController(WorkItem workItem, IPSxBuilderServices PSxBuilderServicesParam)
            : base(workItem)
        {
            // Taken from the ConfigurationBuilder singleton rather than injected like the
            // services.
            ConfBuilder = MELSALIO.PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance;
            _Services = PSxBuilderServicesParam;
            DefaultPSxBuilderDirectory = _env.SavedApplicationsDirectoryPath;
            _model = new PSxBuilderModel();
        }

        /// <summary>
        /// Releases the injected services only on explicit disposal, then lets the base class clean
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (_Services != null)
                    _Services.Dispose();
            base.Dispose(disposing);
        }

        public IOperationResult New(string cpuReference = null)
        {
            _env.CreateNewWorkspace();

            // The argument is always replaced by the fixed plant file path inside the workspace
            // just created.
            cpuReference = Path.Combine(_env.ProjectBaseFolder, Constants.PLANT_PSX);

            // Overwrites any existing plant file with the bundled default, so every New starts
            // from the same content.
            File.Copy(Path.Combine(_env.ResourcesPath, Constants.DEFAULT_PLANT_PSX), cpuReference, true);

            return InternalOpen(cpuReference);
        }

        /// <summary>
        /// Loads from ProjectBaseFolder joined with the file name only, never the original folder;
        /// e.g. Open on C:\in\a.psx copies it to ProjectBaseFolder\a.psx and loads that copy.
        /// </summary>
        private IOperationResult InternalOpen(string fileName, bool createNewWorkspace = false)
        {
            if (fileName == null)
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_FILE_NOT_FOUND);

            _currentFileInfo = new FileInfo(fileName);

            if (createNewWorkspace)
            {
                _env.CreateNewWorkspace();
                try
                {
                    // A missing source file skips the copy and copy errors are swallowed, so the
                    // outcome depends only on what the load below finds in the workspace.
                    if (File.Exists(fileName))
                        File.Copy(fileName, Path.Combine(_env.ProjectBaseFolder, _currentFileInfo.Name), true);
                }
                catch
                {
                }
            }

            // On success the model's result is replaced by a fresh good result; on failure it is
            // returned unchanged.
            var result = ((IModel)_model).Load(new FileEventArgs(Path.Combine(_env.ProjectBaseFolder, _currentFileInfo.Name)));
            if (result.IsOperationSuccessful)
            {
                return OperationResult.GetGoodOperationResult();
            }
            else
                return result;
        }

        public IOperationResult Open(string fileName = null)
        {
            return InternalOpen(fileName, true);
        }

        /// <summary>
        /// The file name is not read and the model gets null; Generate and Check below treat their
        /// scenario arguments the same way.
        /// </summary>
        public IOperationResult Convert(string fileName = null)
        {
            return ((IModel)_model).Convert(null);
        }

        public IOperationResult Save(string fileName = null)
        {
            // A null path is refused with ERROR_AT_SAVE before the model is touched.
            if (fileName == null)
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_SAVE);

            var result = ((IModel)_model).Save(new FileEventArgs(fileName));
            if(!result.IsOperationSuccessful)
                return result;

            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult Generate(string generationScenario = null)
        {
            return ((IModel)_model).Generate(null);
        }

        public IOperationResult Check(string checkScenario = null)
        {
            return ((IModel)_model).Check(null);
        }

        /// <summary>
        /// Close, OpenScreen, StartComponent and StopComponent report success without doing any
        /// work.
        /// </summary>
        public IOperationResult Close()
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult OpenScreen(string editor)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult InitComponent(string fileName = null)
        {
            // Looks up the catalog named PACCatalog from the CatalogManager singleton, then builds
            // a new project through New; the fileName argument is not read.
            CatalogManager catalogManager = CatalogManager.Instance;
            ICatalog catalog = catalogManager.GetCatalog("PACCatalog");

            return New();
        }

        public IOperationResult StartComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult StopComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult ExitComponent(bool promptUser = true)
        {
            // Reads the environment again into a local that hides the _env field.
            BuilderEnvironment _env = (BuilderEnvironment) ApplicationContext.Environment;

            // Writes the model to the workspace plant file; the value Save returns is not checked,
            // so this method reports success whatever Save returns.
            Save(Path.Combine(_env.ProjectBaseFolder, Constants.PLANT_PSX));



            return OperationResult.GetGoodOperationResult();
        }
    }
}
