/*
 * Manages the project archive and coordinates three editing modules (plant, project information
 * and bill of material) through the application event manager. The constructor subscribes handlers
 * for New, Load and Save actions, and for each module's ModelUpdated, Save and ValidateModel
 * notifications. Open, save, convert and check each clear three received flags, raise one event,
 * then read the flags right after Raise returns. Only handler calls made before Raise returns
 * therefore count, and the operation succeeds only if all three modules answered. Open unpacks the
 * archive into the project folder, and save packs that folder back into the archive.
 */
using System;
using System.IO;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.Core.Model;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Services;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;
using MELSALIO.Common.Interface.Event;
using EventType = MELSALIO.Common.Interface.Event.EventType;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.Data
{
    public class PSxBuilderModel : ModelBase<PSxBuilderDataSerializableModel>
    {
        private readonly EventEnabler _plantUpdatedEvent;
        private readonly EventEnabler _projectInfoUpdatedEvent;
        private readonly EventEnabler _billOfMaterialUpdatedEvent;

        private readonly EventEnabler _plantSavedEvent;
        private readonly EventEnabler _projectInfoSavedEvent;
        private readonly EventEnabler _billOfMaterialSavedEvent;

        private readonly EventEnabler _plantValidatedEvent;
        private readonly EventEnabler _projectInfoValidatedEvent;
        private readonly EventEnabler _billOfMaterialValidatedEvent;
        /// <summary>
        /// Path of the archive last opened. InternalSave falls back to it when no file name is
        /// given. It stays empty until an open gets past unpacking.
        /// </summary>
        private string _currentFile;
        /// <summary>
        /// Folder the archive is unpacked into and packed from. It is taken from the environment's
        /// project folder at construction and again on each open.
        /// </summary>
        private string _workingPath;
        /// <summary>
        /// Each flag is set by its module's updated, saved or validated notification. The business
        /// functions clear all three before raising their event and require all three afterwards.
        /// </summary>
        private bool _plantEventReceived;
        private bool _projectInfoEventReceived;
        private bool _billOfMaterialEventReceived;

        private readonly EventEnabler _loadEvent;
        private readonly EventEnabler _saveEvent;
        private readonly EventEnabler _newEvent;
        private readonly IApplicationConvertionService _convertionService;

        public PSxBuilderModel()
        {
            _currentFile = string.Empty;
            _workingPath = string.Empty;
            _convertionService = new ApplicationConvertionService();
            // New and Load share the OnLoadProject handler, so a New action is handled as a load
            // of the file named in its FileEventArgs.
            _newEvent =
               new EventEnabler(
                       new EventPattern(EventType.Action, "New",
                                        OnLoadProject, Constants.ConfigurationBuilder_MODULE_NAME));
            _loadEvent =
                new EventEnabler(
                        new EventPattern(EventType.Action, "Load",
                                         OnLoadProject, Constants.ConfigurationBuilder_MODULE_NAME));
            // Each module's ModelUpdated notification hands over its data model; the three
            // patterns differ only in handler and module name.
            _plantUpdatedEvent =
                new EventEnabler(new EventPattern(EventType.Notification, "ModelUpdated",
                        OnPlantUpdate, Constants.PlantEdition_MODULE_NAME));
            _projectInfoUpdatedEvent =
               new EventEnabler(new EventPattern(EventType.Notification, "ModelUpdated",
                       OnProjectInfoUpdate, Constants.ProjectInformation_MODULE_NAME));
            _billOfMaterialUpdatedEvent =
               new EventEnabler(new EventPattern(EventType.Notification, "ModelUpdated",
                       OnBillOfMaterialUpdate, Constants.BillOfMaterial_MODULE_NAME));

            _saveEvent =
                new EventEnabler(
                        new EventPattern(EventType.Action, "Save",
                                         OnSaveProject, Constants.ConfigurationBuilder_MODULE_NAME));
            // Save and ValidateModel notifications only mark the module as having answered; they
            // put no data into this model.
            _plantSavedEvent =
               new EventEnabler(new EventPattern(EventType.Notification, "Save",
                       OnPlantSaved, Constants.PlantEdition_MODULE_NAME));
            _projectInfoSavedEvent =
               new EventEnabler(new EventPattern(EventType.Notification, "Save",
                       OnProjectInfoSaved, Constants.ProjectInformation_MODULE_NAME));
            _billOfMaterialSavedEvent =
               new EventEnabler(new EventPattern(EventType.Notification, "Save",
                       OnBillOfMaterialSaved, Constants.BillOfMaterial_MODULE_NAME));

            _plantValidatedEvent =
                new EventEnabler(
                        new EventPattern(EventType.Notification, "ValidateModel",
                                         OnPlantValidated, Constants.PlantEdition_MODULE_NAME));
            _projectInfoValidatedEvent =
                new EventEnabler(
                        new EventPattern(EventType.Notification, "ValidateModel",
                                         OnProjectInfoValidated, Constants.ProjectInformation_MODULE_NAME));
            _billOfMaterialValidatedEvent =
                new EventEnabler(
                        new EventPattern(EventType.Notification, "ValidateModel",
                                         OnBillOfMaterialValidated, Constants.BillOfMaterial_MODULE_NAME));
            // Register event to the event manager.
            ApplicationContext.EventManager.Subscribe(_newEvent);
            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_plantUpdatedEvent);
            ApplicationContext.EventManager.Subscribe(_projectInfoUpdatedEvent);
            ApplicationContext.EventManager.Subscribe(_billOfMaterialUpdatedEvent);
            ApplicationContext.EventManager.Subscribe(_plantSavedEvent);
            ApplicationContext.EventManager.Subscribe(_projectInfoSavedEvent);
            ApplicationContext.EventManager.Subscribe(_billOfMaterialSavedEvent);
            ApplicationContext.EventManager.Subscribe(_plantValidatedEvent);
            ApplicationContext.EventManager.Subscribe(_projectInfoValidatedEvent);
            ApplicationContext.EventManager.Subscribe(_billOfMaterialValidatedEvent);

            // Data starts as an empty project whose three parts stay null until the modules'
            // ModelUpdated notifications fill them.
            _workingPath = ApplicationContext.Environment.ProjectFolder;
            Data = new PSxBuilderDataSerializableModel();
        }

        /// <summary>
        /// Handles the Save action. Events whose arguments are not FileEventArgs are ignored rather
        /// than reported as errors.
        /// </summary>
        private void OnSaveProject(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            var args = theEvent.EventArgs as FileEventArgs;
            if (args == null)
                return;
            ((IModel)this).Save(args);
        }

        private void OnLoadProject(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            var args = theEvent.EventArgs as FileEventArgs;
            if (args == null)
                return;
            ((IModel)this).Load(args);
        }

        private void OnBillOfMaterialValidated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            _billOfMaterialEventReceived = true;
        }

        private void OnProjectInfoValidated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            _projectInfoEventReceived = true;
        }

        private void OnPlantValidated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            _plantEventReceived = true;
        }

        private void OnBillOfMaterialSaved(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            _billOfMaterialEventReceived = true;
        }

        private void OnProjectInfoSaved(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            _projectInfoEventReceived = true;
        }

        private void OnPlantSaved(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            _plantEventReceived = true;
        }

        /// <summary>
        /// Unlike the other two update handlers, a null bill of material still sets the flag and
        /// replaces the stored one. A null model therefore both counts as an answer and clears
        /// Data.BillOfMaterial.
        /// </summary>
        private void OnBillOfMaterialUpdate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            var args = theEvent.EventArgs as ModelEventArgs;
            if (args == null)
                return;
            var data = args.GetDataModel<IBillOfMaterial>();
            _billOfMaterialEventReceived = true;
            Data.BillOfMaterial = data;
        }

        /// <summary>
        /// A null project information is ignored: the flag stays unset, so the operation in
        /// progress reports failure unless another notification sets it.
        /// </summary>
        private void OnProjectInfoUpdate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            var args = theEvent.EventArgs as ModelEventArgs;
            if (args == null)
                return;
            var data = args.GetDataModel<IProjectInformation>();
            if (data == null)
                return;
            _projectInfoEventReceived = true;
            Data.ProjectInformation = data;
        }

        private void OnPlantUpdate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            var args = theEvent.EventArgs as ModelEventArgs;
            if (args == null)
                return;
            var data = args.GetDataModel<IPlant>();
            if (data == null)
                return;
            _plantEventReceived = true;
            Data.Plant = data;
        }

        /// <summary>
        /// Archive name that InternalConvert uses when no file name is given.
        /// </summary>
        public override string DefaultFileName
        {
            get { return Constants.PLANT_PSX; }
        }

        #region Business Functions

        /// <summary>
        /// Open the file
        /// </summary>
        /// <param name="fileName">Name of file to open</param>
        /// <returns>Result of the open operation</returns>
        protected override IOperationResult InternalOpen(string fileName = null)
        {
            // The event manager is cleared first, even when the file then turns out not to exist.
            ApplicationContext.EventManager.ClearAllEvents();

            var fileInfo = new FileInfo(fileName);

            if (!File.Exists(fileName))
            {
                ApplicationContext.Logger.Error("The plant file '{0}' does not exist.", fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_FILE_NOT_FOUND);
            }

            // The working path is re-read so the archive unpacks into the current project folder,
            // even if that folder changed since construction.
            _workingPath = ApplicationContext.Environment.ProjectFolder;

            try
            {
                // Any exception from unpacking ends the open with ERROR_AT_OPEN and leaves
                // _currentFile as it was.
                ZipTool.Unzip(fileName, _workingPath, true);
            }
            catch
            {
                ApplicationContext.Logger.Error("Unable to load the plant '{0}' - Error while decompressing", fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
            }

            // A successful conversion of the unpacked folder is logged and announced to UserLog. A
            // failed conversion does not stop the open.
            var convertResult = _convertionService.Convert(new DirectoryEventArgs(_workingPath));
            if (convertResult.IsOperationSuccessful)
            {
                var message = string.Format("Project file '{0}' was converted successfully", fileName);
                ApplicationContext.Logger.Information(message);
                ApplicationContext.EventManager.Raise(message, EventType.Information, "UserLog");
            }

            // From here on the file counts as current, even if the modules then fail to answer.
            _currentFile = fileName;
            ResetEventReception();
            // The Load action is raised before the ModelUpdated notification, so module updates
            // handled above can fill Data before this combined model is published.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Load", new DirectoryEventArgs(_workingPath), Constants.PSxBuilder_MODULE_NAME));
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification,
                "ModelUpdated", new ModelEventArgs(Data), Constants.PSxBuilder_MODULE_NAME));
            // Example: if the plant and project information modules answer but the bill of
            // material module does not, the unpacked files stay on disk, _currentFile is already
            // set, and the open reports ERROR_AT_OPEN.
            if (!(_plantEventReceived && _projectInfoEventReceived && _billOfMaterialEventReceived))
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);

            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Save the model
        /// </summary>
        /// <param name="fileName">File to save</param>
        /// <returns>Result of the save operation</returns>
        protected override IOperationResult InternalSave(string fileName = null)
        {
            // Null falls back to the last opened archive; an empty string is passed on unchanged.
            if (fileName == null)
                fileName = _currentFile;
            ResetEventReception();
            // The Save action asks the modules to write into the working folder. If any module
            // fails to confirm, the method returns before touching the existing archive.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save", new DirectoryEventArgs(_workingPath), Constants.PSxBuilder_MODULE_NAME));
            if (!(_plantEventReceived && _projectInfoEventReceived && _billOfMaterialEventReceived))
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_SAVE);
            var result = true;
            string backupFile = null;
            try
            {
                // An existing archive is copied aside and then deleted, so it can be put back if
                // packing fails after this.
                if (File.Exists(fileName))
                {
                    // The backup gets a random name in the temp folder, so it never overwrites the
                    // archive or another backup.
                    backupFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    File.Copy(fileName, backupFile, true);
                    File.Delete(fileName);
                }
                // The working folder's contents are packed into fileName. A false return and an
                // exception both mark the save as failed.
                if (!ZipTool.Zip(Path.Combine(_workingPath, "*"), fileName, true))
                    result = false;
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("Unable to compress the plant '{0}' : {1}", fileName,
                                                e.InnerException != null ? e.InnerException.Message : e.Message);
                result = false;
            }
            // On failure the backup is copied back over any partial archive; on success it is only
            // deleted. An error here is logged but does not change the result.
            if (backupFile != null)
            {
                try
                {
                    if (!result)
                        File.Copy(backupFile, fileName, true);
                    File.Delete(backupFile);
                }
                catch (Exception e)
                {
                    ApplicationContext.Logger.Error("Unable to restore the plant '{0}' : {1}", fileName, e.Message);
                }
            }
            if (result)
            {
                // The Save notification goes out only after a successful pack, carrying this
                // model's Data.
                ApplicationContext.EventManager.Raise(new Event(EventType.Notification,
                    "Save", new ModelEventArgs(Data), Constants.PSxBuilder_MODULE_NAME));
                return OperationResult.GetGoodOperationResult();
            }
            ApplicationContext.Logger.Error("Unable to save the plant '{0}' - Error while decompressing", fileName);
            return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_SAVE);
        }

        /// <summary>
        /// Convert the model
        /// </summary>
        /// <param name="fileName">File to convert</param>
        /// <returns>Result of the conversion operation</returns>
        protected override IOperationResult InternalConvert(string fileName = null)
        {
            // Null falls back to DefaultFileName resolved under the working folder, not to the
            // last opened archive.
            if (fileName == null)
                fileName = DefaultFileName;
            ResetEventReception();
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Convert",
                new FileEventArgs(Path.Combine(_workingPath, fileName)), Constants.PSxBuilder_MODULE_NAME));
            if (!(_plantEventReceived && _projectInfoEventReceived && _billOfMaterialEventReceived))
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_CONVERSION);
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Check the model validity
        /// </summary>
        /// <param name="checkScenario">Event context</param>
        /// <returns>Result of the check operation</returns>
        protected override IOperationResult InternalCheck(IEventArgs checkScenario = null)
        {
            ResetEventReception();
            // The check passes only if all three modules' notifications reached the handlers above
            // before this Raise returned.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "ValidateModel", null, Constants.PSxBuilder_MODULE_NAME));
            if (!(_plantEventReceived && _projectInfoEventReceived && _billOfMaterialEventReceived))
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_CHECK);
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Generation Function
        /// </summary>
        /// <param name="generateScenario">Generation scenario</param>
        /// <returns>Result of the generation operation</returns>
        protected override IOperationResult InternalGenerate(IEventArgs generateScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Close the model
        /// </summary>
        /// <returns>Result of the close operation</returns>
        public override IOperationResult Close()
        {
            // The event manager is cleared before the base close, as in InternalOpen.
            ApplicationContext.EventManager.ClearAllEvents();
            return base.Close();
        }

        #endregion

        /// <summary>
        /// Called before each event that expects answers, so answers left over from an earlier
        /// operation cannot count toward the next one.
        /// </summary>
        private void ResetEventReception()
        {
            _plantEventReceived = false;
            _projectInfoEventReceived = false;
            _billOfMaterialEventReceived = false;
        }
    }
}
