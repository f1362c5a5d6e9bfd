/*
 * Drives an external engineering application through the PServer driver singleton and runs every
 * operation through a Stateless state machine over UNITY_STATE and UNITY_TRIGGER. A public call
 * fires a trigger, and the entry action of the state it enters does the work and then fires the
 * success or error trigger, so the state the machine ends in tells the caller the outcome. At
 * construction the installed package and version are read from the 32-bit registry view; they then
 * choose the launch context file and filter the catalog's CPUs and racks. Project import and
 * export pass archive files through an external archiver, an XML pruning step and an XSLT
 * conversion in the temporary project folder.
 */
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.Interface.Unity;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;
using Stateless;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Xml;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    /// <summary>
    /// Singleton obtained through GetInstance: the private constructor builds the state machine,
    /// detects the installation and, when asked to, starts the application at once.
    /// </summary>
    public class UnityDriver : MELSALIO.PSxBuilder.Interface.Unity.IUnityDriver
    {
        public const int REMOTE_BUS_NUMBER = 2;
        public const string REMOTE_MASTER_MODULE_PREFIX = "CRA";

        public const string UNITY_V8_10_REFERENCE = "UnityV8_10Reference";
        
        public const string REMOTE_DROP_REFERENCE_BEFORE_V10 = "M580 Drop for Ethernet";
        public const string REMOTE_DROP_REFERENCE_V10 = "Modicon M580 remote drop";

        #region Constants

        private const string _csCompany = "Zallanex Electric";
        /// <summary>
        /// Registry subkey under HKLM: with _csUnityProduct appended, whose {0} receives the
        /// package name (XL, XLS, L or S), it is read for the Version value; with _csUnityInstall
        /// appended as well, it is read for the Path value.
        /// </summary>
        private const string _csRegKey = "SOFTWARE\\Zallanex Electric";
        private const string _csUnityProduct = "\\Unity Pro {0}";
        private const string _csUnityInstall = "\\ProductVersion0\\Install";
        private const string _csValKeyPath = "Path";
        private const string _csValKeyVersion = "Version";

        /// <summary>
        /// Prefix of the launch context file: LaunchUnityPro appends the package and the two-digit
        /// version, and looks the result up in the resources folder.
        /// </summary>
        private const string _csXpdfFileName = "UnitySizer";

        private const string _csProjectName = "ProjectName";

        /// <summary>
        /// Subfolder of the temporary project folder that receives the full archive contents during
        /// UpdateXefFileIntoZefFile; it is deleted afterwards.
        /// </summary>
        private const string TMP_ZEF_EXTRACT_DIR = "out";

        /// <summary>
        /// Archiver executable, run from the installation folder found in the registry
        /// (UnityInstallPath).
        /// </summary>
        private const string ZIP_EXE = "7za.exe";
        /// <summary>
        /// Name of the XML entry pulled out of each .zef archive and processed on both import and
        /// export.
        /// </summary>
        private const string UNITPRO_XEF = "unitpro.xef";

        private const string XSLT_FILE = "xef2xaf.xslt";

        /// <summary>
        /// Versions are a two-digit major and minor joined by a dot, the same form
        /// CheckUnityPackaging builds with {0:00}.{1:00} before comparing.
        /// </summary>
        private const string UNITY_MINIMUM_VERSION = "08.00";
        private const string UNITY_CURRENT_VERSION = "08.10";
        private const string UNITY_VERSION_V8_0 = "08.00";
        private const string UNITY_VERSION_V8_1 = "08.10";
        private const string UNITY_VERSION_V10_0 = "10.00";
        private const string UNITY_VERSION_V11_0 = "11.00";
        private const string DEFAULT_VERSION_V1_0 = "01.00";

        /// <summary>
        /// Name of the file that ConvertXefFileIntoXafFile writes next to the extracted XML on
        /// export.
        /// </summary>
        private readonly string UNITPRO_XAF = MELSALIO.PSxBuilder.Resources.Constants.UNITY_PRO_OUTPUT_XAF;

        /// <summary>
        /// An analysis message containing any of these texts (the same power-supply warnings in
        /// several languages) makes CheckUnityBadWarning mark the analysis failed, even when the
        /// analysis call itself succeeded.
        /// </summary>
        private readonly string[] _unityBadWarningList = new string[]
        {
            "Power supply in the rack is too great",
            "L'alimentation du rack est trop élevée",
            "Stromversorgung im Rack zu hoch",
            "L'alimentazione del rack è eccessiva",
            "La fuente de alimentación del bastidor es demasiado grande",
            "机架中的电源过大",
            "There is no power supply in the rack",
            "Pas d'alimentation du rack",
            "Im Rack ist keine Stromversorgung vorhanden",
            "Alimentatori non presenti nel rack",
            "No hay suministro de alimentación en el bastidor",
            "机架中没有电源",
            "The total power absorbed on all the voltages exceeds the overall power of the power supply module.",
            "La puissance totale absorbée sur toutes les tensions dépasse la puissance globale du module d'alimentation.",
            "Der Gesamtstromverbrauch übersteigt die Gesamtleistung des Stromversorgungsmoduls.",
            "La potenza totale assorbita su tutte le tensioni eccede la potenza totale del modulo di alimentazione.",
            "La energía total absorbida por una de las tensiones supera la energía total de la fuente de alimentación.",
            "所有电压上吸收的总功率超过了电源模块的总功率。",
            "The current consumption in the rack on one voltage is higher than the power supply module can provide.",
            "La consommation courante du rack sur l'une des tensions est supérieure à que ce que peut fournir le module d'alimentation",
            "Der aktuelle Stromverbrauch im Rack ist höher als das Stromversorgungsmodul bereitstellen kann.",
            "Il consumo corrente del rack per una delle tensioni è superiore a quanto può essere fornito dal modulo di alimentazione",
            "El consumo de corriente del bastidor en una d elas tensiones es superior a la cantidad que puede proporcionar la fuente de alimentación",
            "机架上电流消耗超过了电源模块能提供的载荷"
        };
        #endregion

        #region Singleton
        /// <summary>
        /// Created on the first GetInstance call; later calls return the same object and ignore
        /// their argument.
        /// </summary>
        private static UnityDriver __instance = null;
        /// <summary>
        /// Read by the constructor and by ExitComponent; it is set from the first GetInstance
        /// argument before construction, so the true initializer is overwritten there.
        /// </summary>
        private static bool __isUnityUsed = true;
        /// <summary>
        /// With the default false the driver is built without launching the application; if an
        /// installation was found it waits in UNITY_WAITING_FOR_START until InitComponent starts
        /// it.
        /// </summary>
        public static UnityDriver GetInstance(bool isUnityUsed = false)
        {
            if (__instance == null)
            {
                __isUnityUsed = isUnityUsed;

                __instance = new UnityDriver();
            }

            return __instance;
        }

        /// <summary>
        /// Shared PServer driver that performs every operation on the external application; this
        /// class only orders the calls and interprets their results.
        /// </summary>
        private readonly PServerDriverImplementation _oPServer;
        #endregion

        #region Members
        protected static readonly ILogger _log = ApplicationContext.Logger;

        /// <summary>
        /// Created on the first analysis, then cleared and refilled by each AnalyzeUnityProject
        /// run; CheckUnityBadWarning scans it.
        /// </summary>
        private List<string> _unityAnalyzeErrorList;
        private UnityProjectAnalyzeDetails _projectAnalyzeState = new UnityProjectAnalyzeDetails();
        /// <summary>
        /// False while an InitComponent start is running in the background, which blocks a second
        /// start from running at the same time.
        /// </summary>
        private bool treatmentEnded = true;
        #endregion

        #region StateMachine Utilities

        /// <summary>
        /// Every public operation goes through this machine; the entry actions configured in the
        /// constructor do the work and fire the outcome trigger themselves.
        /// </summary>
        private readonly StateMachine<UNITY_STATE, UNITY_TRIGGER> _unity_StateMachine;

        /// <summary>
        /// These parameterized triggers carry the CPU reference, the import file name and the
        /// export path into the entry actions of CREATING_PROJECT, IMPORTING_PROJECT and
        /// EXPORTING_PROJECT.
        /// </summary>
        readonly StateMachine<UNITY_STATE, UNITY_TRIGGER>.TriggerWithParameters<string> NewProjectTrigger;
        readonly StateMachine<UNITY_STATE, UNITY_TRIGGER>.TriggerWithParameters<string> ImportProjectTrigger;
        readonly StateMachine<UNITY_STATE, UNITY_TRIGGER>.TriggerWithParameters<string> ExportProjectTrigger;

        /// <summary>
        /// Replaced on each entry into UPDATING_CONFIGURATION and stopped on exit; a tick while
        /// still in that state fires the timeout error trigger.
        /// </summary>
        private DispatcherTimer _timeoutUpdateConfiguration;
        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Configures every state and transition before firing any trigger, then detects the
        /// installation. Afterwards the machine is in UNITY_NOT_INSTALLED, in
        /// UNITY_WAITING_FOR_START, or further along the start chain when the driver is used.
        /// </summary>
        UnityDriver()
        {
            _oPServer = PServerDriverImplementation.GetInstance();

            #region StateMachine
            _unity_StateMachine = new StateMachine<UNITY_STATE, UNITY_TRIGGER>(UNITY_STATE.UNITY_NOT_INITIALIZED);

            ProjectAnalyzeState.State = PROJECT_ANALYZE_STATE.PROJECT_NOT_ANALYZED;

            // Only CheckUnityProInstalled leaves this initial state: it goes to waiting for start
            // when an installation was found, or to the not-installed state otherwise.
            _unity_StateMachine.Configure(UNITY_STATE.UNITY_NOT_INITIALIZED)
                .Permit(UNITY_TRIGGER.GoToWaitStart, UNITY_STATE.UNITY_WAITING_FOR_START)
                .Permit(UNITY_TRIGGER.GoToUnityIsNotInstalledState, UNITY_STATE.UNITY_NOT_INSTALLED);

            // Start chain: UpdateDTMCatalog leads to CHECK_DTM_CATALOG, whose entry action fires
            // InitializeUnity; that leads to UNITY_INITIALIZING, whose entry action LaunchUnityPro
            // fires UnityInitialized to reach NO_PROJECT_OPENED.
            _unity_StateMachine.Configure(UNITY_STATE.UNITY_WAITING_FOR_START)
                .Permit(UNITY_TRIGGER.UpdateDTMCatalog, UNITY_STATE.CHECK_DTM_CATALOG);

            _unity_StateMachine.Configure(UNITY_STATE.CHECK_DTM_CATALOG)
                .OnEntry(UpdateDTMCatalog)
                .Permit(UNITY_TRIGGER.InitializeUnity, UNITY_STATE.UNITY_INITIALIZING)
                .Permit(UNITY_TRIGGER.Error_UpdatingDTMCatalog, UNITY_STATE.UNITY_IN_ERROR);

            // No transition leaves this state, so a driver built without an installation ignores
            // every later trigger.
            _unity_StateMachine.Configure(UNITY_STATE.UNITY_NOT_INSTALLED);

            // From the error state only Exit is permitted.
            _unity_StateMachine.Configure(UNITY_STATE.UNITY_IN_ERROR)
                .Permit(UNITY_TRIGGER.Exit, UNITY_STATE.EXITING);

            // If LaunchUnityPro returns without firing a trigger (missing context file or failed
            // launch), the machine stays in this state.
            _unity_StateMachine.Configure(UNITY_STATE.UNITY_INITIALIZING)
                .OnEntry(LaunchUnityPro)
                .Permit(UNITY_TRIGGER.UnityInitialized, UNITY_STATE.NO_PROJECT_OPENED)
                .Permit(UNITY_TRIGGER.Error_InitializingUnity, UNITY_STATE.UNITY_IN_ERROR);

            // A new project, an import, a hardware catalog import or an exit can start only from
            // this state.
            _unity_StateMachine.Configure(UNITY_STATE.NO_PROJECT_OPENED)
              .Permit(UNITY_TRIGGER.NewProject, UNITY_STATE.CREATING_PROJECT)
              .Permit(UNITY_TRIGGER.ImportProject, UNITY_STATE.IMPORTING_PROJECT)
              .Permit(UNITY_TRIGGER.ImportHWCatalog, UNITY_STATE.IMPORTING_HARDWARE_CATALOG)
              .Permit(UNITY_TRIGGER.Exit, UNITY_STATE.EXITING);

            // Must be set up before NewProject is fired with its parameter, so that OnEntryFrom
            // below receives the CPU reference.
            NewProjectTrigger = _unity_StateMachine.SetTriggerParameters<string>(UNITY_TRIGGER.NewProject);

            // A failure returns to NO_PROJECT_OPENED, which New checks to report the error.
            _unity_StateMachine.Configure(UNITY_STATE.CREATING_PROJECT)
                .OnEntryFrom(NewProjectTrigger, (cpuPartNumber) => CreateNewProject(cpuPartNumber))
                .Permit(UNITY_TRIGGER.ProjectCreated, UNITY_STATE.PROJECT_OPENED)
                .Permit(UNITY_TRIGGER.Error_CreatingProject, UNITY_STATE.NO_PROJECT_OPENED);

            ImportProjectTrigger = _unity_StateMachine.SetTriggerParameters<string>(UNITY_TRIGGER.ImportProject);
            _unity_StateMachine.Configure(UNITY_STATE.IMPORTING_PROJECT)
                .OnEntryFrom(ImportProjectTrigger, (filename) => ImportUnityProject(filename))
                .Permit(UNITY_TRIGGER.ProjectImported, UNITY_STATE.PROJECT_OPENED)
                .Permit(UNITY_TRIGGER.Error_ImportingProject, UNITY_STATE.NO_PROJECT_OPENED);

            // PROJECT_OPENED is re-entered from EDITING_PROJECT either by hiding the frame or by
            // the user closing it. Both paths raise UnityFrameClosedByUserEvent; the hide path
            // also hides the frame first.
            _unity_StateMachine.Configure(UNITY_STATE.PROJECT_OPENED)
                .OnEntryFrom(UNITY_TRIGGER.HideUnityFrame, HideUnityPro)
                .OnEntryFrom(UNITY_TRIGGER.UserClosedUnityFrame,UnityFrameWasClosedByUserEventSend )
                .Permit(UNITY_TRIGGER.ShowUnityFrame, UNITY_STATE.EDITING_PROJECT)
                .Permit(UNITY_TRIGGER.AnalyzeProject, UNITY_STATE.ANALYZING_PROJECT)
                .Permit(UNITY_TRIGGER.ExportProject, UNITY_STATE.EXPORTING_PROJECT)
                .Permit(UNITY_TRIGGER.CloseProject, UNITY_STATE.CLOSING_PROJECT)
                .Permit(UNITY_TRIGGER.UpdateConfiguration, UNITY_STATE.UPDATING_CONFIGURATION)
                .Permit(UNITY_TRIGGER.Exit, UNITY_STATE.EXITING);

            // Every configuration method enters this state before calling the PServer driver and
            // leaves it with ConfigurationUpdated or an error trigger; the 20-second timer runs
            // only while the machine is here.
            _unity_StateMachine.Configure(UNITY_STATE.UPDATING_CONFIGURATION)
                .OnEntry( StartTimeOut_UpdateConfiguration)
                .Permit(UNITY_TRIGGER.Error_Timeout_UpdateConfiguration, UNITY_STATE.UPDATING_CONFIGURATION_ERROR)
                .Permit(UNITY_TRIGGER.ConfigurationUpdated, UNITY_STATE.PROJECT_OPENED)
                .Permit(UNITY_TRIGGER.Error_UpdatingConfiguration, UNITY_STATE.UPDATING_CONFIGURATION_ERROR)
                .OnExit(StopTimeOut_UpdateConfiguration);

            // Both error entry actions fire ErrorChecked, so an update failure or a timeout
            // returns to PROJECT_OPENED.
            _unity_StateMachine.Configure(UNITY_STATE.UPDATING_CONFIGURATION_ERROR)
                .OnEntryFrom(UNITY_TRIGGER.Error_Timeout_UpdateConfiguration, CheckTimeoutOfUpdatingConfiguration)
                .OnEntryFrom(UNITY_TRIGGER.Error_UpdatingConfiguration, CheckErrorOfUpdatingConfiguration)
                .Permit(UNITY_TRIGGER.ErrorChecked, UNITY_STATE.PROJECT_OPENED)
                .Permit(UNITY_TRIGGER.ErrorNotChecked, UNITY_STATE.UNITY_IN_ERROR);

            // Entering runs ShowUnityPro, which either fires Error_EditingProject or starts
            // polling whether the frame is still displayed.
            _unity_StateMachine.Configure(UNITY_STATE.EDITING_PROJECT)
              .OnEntry(ShowUnityPro)
              .Permit(UNITY_TRIGGER.HideUnityFrame, UNITY_STATE.PROJECT_OPENED)
              .Permit(UNITY_TRIGGER.Error_EditingProject, UNITY_STATE.PROJECT_OPENED)
              .Permit(UNITY_TRIGGER.UserClosedUnityFrame, UNITY_STATE.PROJECT_OPENED)
              .Permit(UNITY_TRIGGER.Exit, UNITY_STATE.EXITING);

            // Both outcomes return to PROJECT_OPENED; the analysis result is read through
            // ProjectAnalyzeState, not from the state.
            _unity_StateMachine.Configure(UNITY_STATE.ANALYZING_PROJECT)
              .OnEntry(AnalyzeUnityProject)
              .Permit(UNITY_TRIGGER.ProjectAnalyzed, UNITY_STATE.PROJECT_OPENED)
              .Permit(UNITY_TRIGGER.Error_AnalyzingProject, UNITY_STATE.PROJECT_OPENED);

            ExportProjectTrigger = _unity_StateMachine.SetTriggerParameters<string>(UNITY_TRIGGER.ExportProject);

            // Export returns to PROJECT_OPENED on success and on error alike.
            _unity_StateMachine.Configure(UNITY_STATE.EXPORTING_PROJECT)
                .OnEntryFrom(ExportProjectTrigger, (filepath) => ExportUnityProject(filepath))
                .Permit(UNITY_TRIGGER.ProjectExported, UNITY_STATE.PROJECT_OPENED)
                .Permit(UNITY_TRIGGER.Error_ExportingProject, UNITY_STATE.PROJECT_OPENED);

            // A failed close keeps the project opened.
            _unity_StateMachine.Configure(UNITY_STATE.CLOSING_PROJECT)
              .OnEntry(CloseProject)
              .Permit(UNITY_TRIGGER.ProjectClosed, UNITY_STATE.NO_PROJECT_OPENED)
              .Permit(UNITY_TRIGGER.Error_ClosingProject, UNITY_STATE.PROJECT_OPENED);

            // A successful catalog import returns the machine to the uninitialized state.
            _unity_StateMachine.Configure(UNITY_STATE.IMPORTING_HARDWARE_CATALOG)
                .OnEntry(ImportHWCatalog)
                .Permit(UNITY_TRIGGER.HWCatalogImported, UNITY_STATE.UNITY_NOT_INITIALIZED)
                .Permit(UNITY_TRIGGER.Error_ImportingHWCatalog, UNITY_STATE.UNITY_IN_ERROR);

            // A successful exit returns to UNITY_NOT_INITIALIZED, the same state the machine
            // starts in.
            _unity_StateMachine.Configure(UNITY_STATE.EXITING)
               .OnEntry(ExitUnity)
               .Permit(UNITY_TRIGGER.UnityExited, UNITY_STATE.UNITY_NOT_INITIALIZED)
               .Permit(UNITY_TRIGGER.Error_Exiting, UNITY_STATE.UNITY_IN_ERROR);

            #endregion

            // Detection must come after the configuration above because it fires the first
            // trigger; the launch is skipped when the singleton was created with isUnityUsed
            // false.
            CheckUnityProInstalled();
            if (__isUnityUsed == true)
            {
                StartUnityPro();
            }
        }


        /// <summary>
        /// Fires a trigger and reports whether Fire completed. A trigger that is not permitted in
        /// the current state, or an exception thrown by an entry action, is swallowed and gives
        /// false; most callers ignore the result and read CurrentState instead.
        /// </summary>
        private bool TryChangeStateStateMachine(UNITY_TRIGGER trigger)
        {
            try
            {
                _unity_StateMachine.Fire(trigger);
            }
            catch
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Same as the plain overload, for the triggers that carry a string into an entry action.
        /// </summary>
        private bool TryChangeStateStateMachine(StateMachine<UNITY_STATE, UNITY_TRIGGER>.TriggerWithParameters<string> trigger, string param)
        {
            try
            {
                _unity_StateMachine.Fire(trigger, param);
            }
            catch
            {
                return false;
            }

            return true;
        }

        #endregion
    
        #region IUnityDriver interface Implementation
        /// <summary>
        /// Raised with true whenever PROJECT_OPENED is entered by hiding the frame or by the user
        /// closing it.
        /// </summary>
        public event UnityFrameClosedByUserHandler UnityFrameClosedByUserEvent;

        #region IBasicMethods

        /// <summary>
        /// Closes any open project first, then looks the CPU up in the PACCatalog and fires
        /// NewProject with the catalog's reference; CreateNewProject runs during that call.
        /// </summary>
        public IOperationResult New(string cpuReference = null)
        {
            try
            {
                if (this.IsProjectOpened == true)
                {
                    TryChangeStateStateMachine(UNITY_TRIGGER.CloseProject);
                }

                // Search reference of CPU card requested
                PACCatalog spac = CatalogManager.Instance.GetCatalog<PACCatalog>();
                // A null or unknown reference gives no module, and the creation error is returned
                // without firing NewProject.
                IMXXModule module = spac.GetProductFromReference<IMXXModule>(cpuReference);
                
                // If the CPU reference is available in the catalog
                if (module != null)
                {
                    TryChangeStateStateMachine(this.NewProjectTrigger, module.Reference);
                    // CreateNewProject fires Error_CreatingProject on failure, which leads back to
                    // NO_PROJECT_OPENED; that state is the only failure signal checked here.
                    if (this.CurrentState == UNITY_STATE.NO_PROJECT_OPENED)
                    {
                        return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_ID_UNITY_CANNOT_CREATE_PROJECT);
                    }
                    return OperationResult.GetGoodOperationResult();
                }
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_ID_UNITY_CANNOT_CREATE_PROJECT);
            }
            catch (Exception e)
            {
                // An exception is logged and reported as a good result carrying the
                // COMPONENT_FORCED_TO_QUIT warning, the same mapping the other public operations
                // use.
                _log.Error("UnityDriver::New : Error catched : " + e.Message);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.COMPONENT_FORCED_TO_QUIT);
            }
        }

        public IOperationResult Open(string fileName = null)
        {
            try
            {
                // ImportUnityProject runs on entry and fires ProjectImported or
                // Error_ImportingProject during this call. A failure returns the machine to
                // NO_PROJECT_OPENED, which is how the failure is detected just below.
                TryChangeStateStateMachine(this.ImportProjectTrigger, fileName);
                if (this.CurrentState == UNITY_STATE.NO_PROJECT_OPENED)
                {
                    return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_ID_CANNOT_OPEN_EXPERT_TOOL_PROJECT_FILE);
                }
                return OperationResult.GetGoodOperationResult();
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::Open : Error catched : " + e.Message);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.COMPONENT_FORCED_TO_QUIT);
            }
        }

        /// <summary>
        /// Convert, Save, Generate, Check, OpenScreen, StartComponent, StopComponent and
        /// ImportHardwareCatalog all throw NotSupportedException in this driver.
        /// </summary>
        public IOperationResult Convert(string fileName = null)
        {
            throw new NotSupportedException();
        }

        public IOperationResult Save(string fileName = null)
        {
            throw new NotSupportedException();
        }

        public IOperationResult Generate(string generationScenario = null)
        {
            throw new NotSupportedException();
        }

        public IOperationResult Check(string checkScenario = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Fires CloseProject and returns a good result whatever state the machine ends in; callers
        /// that need the outcome can read CurrentState or IsProjectOpened.
        /// </summary>
        public IOperationResult Close()
        {
            try
            {
                TryChangeStateStateMachine(UNITY_TRIGGER.CloseProject);
                return OperationResult.GetGoodOperationResult();
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::Analyze : Error catched : " + e.Message);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.COMPONENT_FORCED_TO_QUIT);
            }
        }

        public IOperationResult OpenScreen(string editor)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IComponentManagement

        /// <summary>
        /// Starts the application in the background, but only while the machine waits for start and
        /// no earlier start is still running; in every other case nothing is done and a warning
        /// result is returned.
        /// </summary>
        public IOperationResult InitComponent(string fileName = null)
        {
            if (this.CurrentState == UNITY_STATE.UNITY_WAITING_FOR_START && treatmentEnded == true) //full auto mode init 
            {
                treatmentEnded = false;
                // Runs on a worker task: StartUnityPro drives the whole start chain synchronously,
                // then the popup shown below is hidden and the guard is released.
                CallBackFunction callbackFunction = () =>
                {
                    this.StartUnityPro();
                    NavigationService.Instance.HideNavigationPopup();
                    treatmentEnded = true;
                };
                // The popup is shown on the calling thread before the task starts, and the method
                // returns before the start has finished.
                NavigationService.Instance.ShowNavigationPopup();
                DoInitComponent(callbackFunction);
                return OperationResult.GetGoodOperationResult();
            }
            return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.COMPONENT_FORCED_TO_QUIT);

        }

        /// <summary>
        /// Being async void, the method cannot be awaited by its caller; an exception thrown by the
        /// callback is caught and logged here.
        /// </summary>
        private async void DoInitComponent(CallBackFunction callbackAction)
        {
            try
            {
                // LongRunning asks the scheduler for a dedicated thread, because the launch blocks
                // for its whole duration.
                await Task.Factory.StartNew(() => { callbackAction(); }, TaskCreationOptions.LongRunning);
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::Init : Error catched : " + e.Message);
            }
        }

        public IOperationResult StartComponent()
        {
            throw new NotSupportedException();
        }

        public IOperationResult StopComponent()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// When the singleton was created without using the application, nothing is exited and
        /// success is returned.
        /// </summary>
        public IOperationResult ExitComponent(bool promptUser = true)
        {
            try
            {
                if (__isUnityUsed == true)
                {
                    // Exit is permitted from NO_PROJECT_OPENED, PROJECT_OPENED, EDITING_PROJECT
                    // and UNITY_IN_ERROR; the entry action ExitUnity then closes the application.
                    TryChangeStateStateMachine(UNITY_TRIGGER.Exit);
                }
                return OperationResult.GetGoodOperationResult();
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::Exit : Error catched : " + e.Message);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.COMPONENT_FORCED_TO_QUIT);
            }
        }
        #endregion

        #region IUnityDrv_ConfigurationMethods

        /// <summary>
        /// The configuration methods share one pattern: enter UPDATING_CONFIGURATION, call the
        /// PServer driver, then fire ConfigurationUpdated or Error_UpdatingConfiguration, both of
        /// which end in PROJECT_OPENED. A failure is reported as a good result carrying the
        /// ERROR_AT_UNITY_CONFIGURATION warning.
        /// </summary>
        public IOperationResult AddDrop(int bus, int drop = 0)
        {
            bool bResult = false;
            try
            {
                TryChangeStateStateMachine(UNITY_TRIGGER.UpdateConfiguration);
                // The pre-V10 drop reference and version 01.00 are sent whatever version is
                // installed.
                string reference = UnityDriver.REMOTE_DROP_REFERENCE_BEFORE_V10;

                bResult = _oPServer.AddDrop(bus, drop, reference, DEFAULT_VERSION_V1_0);
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::AddDrop : Error catched : " + e.Message);
            }
            // Placed after the try so the machine leaves UPDATING_CONFIGURATION even when the
            // driver call threw; bResult stays false in that case.
            TryChangeStateStateMachine(bResult ? UNITY_TRIGGER.ConfigurationUpdated : UNITY_TRIGGER.Error_UpdatingConfiguration);
            if (bResult == false)
            {
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_AT_UNITY_CONFIGURATION);
            }
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Resolves the rack in the PACCatalog and sends its UnityV8_10Reference and Version; an
        /// unknown reference leaves bResult false and takes the error path.
        /// </summary>
        public IOperationResult ReplaceRack(string reference, int topologicalNumber = 0)
        {
            bool bResult = false;
            try
            {
                TryChangeStateStateMachine(UNITY_TRIGGER.UpdateConfiguration);

                PACCatalog spac = CatalogManager.Instance.GetCatalog<PACCatalog>();
                var rack = spac.GetProductFromReference<MELSALIO.PSxBuilder.Interface.Product.IRack>(reference);

                if (rack != null)
                {
                    bResult = _oPServer.ReplaceRack(rack.UnityV8_10Reference, rack.Version, topologicalNumber);
                }
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::ReplaceFirstRack : Error catched : " + e.Message);
            }
            TryChangeStateStateMachine(bResult ? UNITY_TRIGGER.ConfigurationUpdated : UNITY_TRIGGER.Error_UpdatingConfiguration);
            if (bResult == false)
            {
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_AT_UNITY_CONFIGURATION);
            }
            return OperationResult.GetGoodOperationResult();
        }
        /// <summary>
        /// Translates the catalog reference into the installed version's reference and version
        /// through GetUnityProduct; an unsupported rack is logged and reported as a configuration
        /// error.
        /// </summary>
        public IOperationResult AddRack(string reference, int bus, int drop, int rack = 0)
        {
            bool bResult = false;
            try
            {
                TryChangeStateStateMachine(UNITY_TRIGGER.UpdateConfiguration);
                var uProduct = this.GetUnityProduct(reference);

                if (uProduct.IsSupported)
                {
                    // The fourth argument is passed as 0, as it is in RemoveDevice.
                    bResult = _oPServer.AddRack(bus, drop, rack, 0, uProduct.Reference, uProduct.Version);
                }
                else
                {
                    _log.Error("The following rack is not supported by Unity Configuration Editor: " + reference);
                }
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::AddRack : Error catched : " + e.Message);
            }
            TryChangeStateStateMachine(bResult ? UNITY_TRIGGER.ConfigurationUpdated : UNITY_TRIGGER.Error_UpdatingConfiguration);
            if (bResult == false)
            {
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_AT_UNITY_CONFIGURATION);
            }
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Works like AddRack, except that a module's reference may hold separate local and remote
        /// entries, chosen by bus: bus 0 selects the local entry and any other bus the remote one.
        /// </summary>
        public IOperationResult AddModule(string reference, int bus, int drop, int rack, int slot = 0)
        {
            bool bResult = false;
            try
            {
                TryChangeStateStateMachine(UNITY_TRIGGER.UpdateConfiguration);
                var uProduct = this.GetUnityProduct(reference);

                if (uProduct.IsSupported == true)
                {
                    string unityReference = uProduct.Reference;
                    string unityVersion = uProduct.Version;

                    // Entries are separated by ';', each is prefixed Local: or Remote:, and each
                    // may end in |Version:xx.yy. For example, 'Local:ABC|Version:02.10;Remote:XYZ'
                    // gives reference ABC and version 02.10 with bus 0, and gives XYZ while
                    // keeping uProduct.Version with bus 2.
                    if ((unityReference.Contains("Local:") == true) || (unityReference.Contains("Remote:") == true)) // in case of module for which we have 2 different references, one for local context and one for remote context
                    {
                        string[] arrRef = unityReference.Split(new char[] { ';' });
                        string contextPrefix = "Local:";
                        if (bus != 0)
                        {
                            contextPrefix = "Remote:";
                        }

                        // If only the other context is present, unityReference keeps the raw combined
                        // string and is passed on unchanged.
                        if (unityReference.Contains(contextPrefix) == true)
                        {
                            unityReference = arrRef.FirstOrDefault(r => r.Contains(contextPrefix));

                            if (unityReference != null)
                            {
                                unityReference = unityReference.Replace(contextPrefix, "");

                                if (unityReference.Contains("Version:") == true)
                                {
                                    // Splits 'ABC|Version:02.10' into the reference before the
                                    // first '|' and the version after the last one.
                                    var refVersion = unityReference.Split(new char[] { '|' });

                                    unityVersion = refVersion.Last().Replace("Version:", "");
                                    unityReference = refVersion.FirstOrDefault();
                                }
                            }
                        }
                    }

                    // Both values must be present; otherwise the module is logged and not added.
                    if ((unityReference != null) && (unityVersion != null))
                    {
                        bResult = _oPServer.AddDevice(bus, drop, rack, slot, unityReference, unityVersion);
                    }
                    else
                    {
                        _log.Error("Issue while trying to add the following module: " + unityReference);
                    }
                }
                else
                {
                    _log.Error("The following module is not supported by Unity Configuration Editor: " + reference);
                }
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::AddDevice : Error catched : " + e.Message);
            }
            TryChangeStateStateMachine(bResult ? UNITY_TRIGGER.ConfigurationUpdated : UNITY_TRIGGER.Error_UpdatingConfiguration);
            if (bResult == false)
            {
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_AT_UNITY_CONFIGURATION);
            }
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Removes the device at the given position, with the same state and result handling as the
        /// add methods.
        /// </summary>
        public IOperationResult RemoveDevice(int bus, int drop, int rack, int slot)
        {
            bool bResult = false;
            try
            {
                TryChangeStateStateMachine(UNITY_TRIGGER.UpdateConfiguration);
                bResult = this._oPServer.RemoveDevice(bus, drop, rack, 0, slot);
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::RemoveDevice : Error catched : " + e.Message);
            }
            TryChangeStateStateMachine(bResult ? UNITY_TRIGGER.ConfigurationUpdated : UNITY_TRIGGER.Error_UpdatingConfiguration);
            if (bResult == false)
            {
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_AT_UNITY_CONFIGURATION);
            }
            return OperationResult.GetGoodOperationResult();
        }

        #endregion


        #region IUnityStatus

        /// <summary>
        /// State of the driver's state machine; New and Open judge success by reading it after
        /// firing.
        /// </summary>
        public UNITY_STATE CurrentState
        {
            get { return this._unity_StateMachine.State; }

        }
        /// <summary>
        /// Holds the analysis outcome; the setter casts, so it accepts only a
        /// UnityProjectAnalyzeDetails.
        /// </summary>
        public IUnityProjectAnalyzeDetails ProjectAnalyzeState
        {
            get
            {
                return _projectAnalyzeState;
            }
            private set
            {
                _projectAnalyzeState = (UnityProjectAnalyzeDetails)value;
            }
        }
        /// <summary>
        /// Queried from the PServer driver on every read rather than derived from CurrentState.
        /// </summary>
        public bool IsProjectOpened
        {
            get { return this._oPServer.bIsProjectOpen(); }
        }
        public bool IsUnityDisplayed
        {
            get
            {
                return _oPServer.IsUnityDisplayed;
            }
        }

        /// <summary>
        /// Cached CPU list: it is filled on the first read that finds at least one match, and an
        /// empty result is recomputed on every read.
        /// </summary>
        private List<IMXXModule> _compatibleCpuList = new List<IMXXModule>();
        /// <summary>
        /// Without an installation every CPU_MODULE in the catalog is listed. Otherwise each CPU's
        /// product in the catalog Generation needs a property named after the installed version,
        /// whose ';'-separated value lists the accepted packages. For example, version 8.10 with
        /// package UNITY_XL reads UNITY_V08_10: the value 'XL;XLS' keeps the CPU, while 'L;S' or a
        /// missing value drops it.
        /// </summary>
        public IEnumerable<IMXXModule> CompatibleCpuList
        {
            get
            {
                if (_compatibleCpuList.Count != 0)
                {
                    return _compatibleCpuList;
                }

                var specifPac = CatalogManager.Instance.GetCatalog<PACCatalog>();
                var modules = specifPac.ObjectList.Where(obj => obj is IMXXModule);
                var cpus = modules.Cast<IMXXModule>().Where((obj) => obj.Type == "CPU_MODULE").ToList();
                if (this.UnityInstallationState == UNITY_INSTALLATION_STATE.UNITY_NOT_INSTALLED)
                {
                    _compatibleCpuList.AddRange(cpus);
                }
                else
                {
                    foreach (var cpu in cpus)
                    {
                        var cpuProduct = specifPac.Generation.GetProductFromReference<IProduct>(cpu.Reference);
                        string currentVersion = string.Format("V{0}_{1}", this.UnityMajorVersion.ToString("00"), this.UnityMinorVersion.ToString("00"));
                        string property = string.Format("UNITY_{0}", currentVersion);
                        string value = cpuProduct?.GetPropertyValue<string>(property);

                        if (string.IsNullOrEmpty(value))
                        {
                            continue;
                        }
                        string[] splits = value.Split(new char[] { ';' });
                        // Contains on the array compares whole entries, so package L matches only
                        // an exact 'L' entry and not 'XL'.
                        if (splits.Contains(UnityPackage.ToString().Replace("UNITY_", "")))
                        {
                            _compatibleCpuList.Add(cpu);
                        }
                    }


                }

                return _compatibleCpuList;
            }
        }

        private List<IRack> _compatibleRackList = new List<IRack>();
        /// <summary>
        /// Uses the same caching and the same version-property filter as CompatibleCpuList, applied
        /// to every IRack in the catalog.
        /// </summary>
        public IEnumerable<IRack> CompatibleRackList
        {
            get
            {
                if (_compatibleRackList.Count != 0)
                {
                    return _compatibleRackList;
                }

                var specifPac = CatalogManager.Instance.GetCatalog<PACCatalog>();
                var racks = specifPac.ObjectList.Where(obj => obj is MELSALIO.PSxBuilder.Interface.Product.IRack).Cast<MELSALIO.PSxBuilder.Interface.Product.IRack>().ToList();
                if (this.UnityInstallationState == UNITY_INSTALLATION_STATE.UNITY_NOT_INSTALLED)
                {
                    _compatibleRackList.AddRange(racks);
                }
                else
                {
                    foreach (var rackTested in racks)
                    {

                        var rackProduct = specifPac.Generation.GetProductFromReference<MELSALIO.Common.Interface.Product.IProduct>(rackTested.Reference);

                        string currentVersion = string.Format("V{0}_{1}", this.UnityMajorVersion.ToString("00"), this.UnityMinorVersion.ToString("00"));
                        string property = string.Format("UNITY_{0}", currentVersion);
                        string value = rackProduct?.GetPropertyValue<string>(property);
                        if (string.IsNullOrEmpty(value))
                        {
                            continue;
                        }
                        string[] splits = value.Split(new char[] { ';' });
                        if (splits.Contains(UnityPackage.ToString().Replace("UNITY_", "")))
                        {
                            _compatibleRackList.Add(rackTested);
                        }


                    }
                }

                return _compatibleRackList;
            }
        }
        #endregion

        #region IUnityInstallationDetails

        /// <summary>
        /// Wraps a catalog reference together with the installed major, minor and package; callers
        /// read IsSupported, Reference and Version from the result.
        /// </summary>
        public IUnityProduct GetUnityProduct(string reference)
        {
            return new UnityProduct(reference, UnityMajorVersion, UnityMinorVersion, UnityPackage);
        }

        /// <summary>
        /// Builds a product from the reference alone, without the installed version context.
        /// </summary>
        public IUnityProduct GetProductFromUnityReference(string reference)
        {
            return new UnityProduct(reference);
        }


        // Show or hide Unity application frame visible by the user
        public IOperationResult ChangeUnityFrameVisibility(bool showFrame)
        {
            try
            {
                // Show is permitted only from PROJECT_OPENED and hide only from EDITING_PROJECT;
                // any other combination is swallowed and still returns success.
                TryChangeStateStateMachine(showFrame ? UNITY_TRIGGER.ShowUnityFrame : UNITY_TRIGGER.HideUnityFrame);
                return OperationResult.GetGoodOperationResult();
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::ChangeUnityFrameVisibility : Error catched : " + e.Message);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.COMPONENT_FORCED_TO_QUIT);
            }

        }

        // Launch analyze of the project
        public IOperationResult AnalyzeProject()
        {
            try
            {
                // Permitted only from PROJECT_OPENED; AnalyzeUnityProject runs during the call and
                // returns the machine to PROJECT_OPENED.
                TryChangeStateStateMachine(UNITY_TRIGGER.AnalyzeProject);
                return OperationResult.GetGoodOperationResult();
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::Analyze : Error catched : " + e.Message);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.COMPONENT_FORCED_TO_QUIT);
            }
        }

        // Launch Export of the project
        public IOperationResult ExportProject(string filepath)
        {
            try
            {
                // ExportUnityProject runs during the call, with filepath as the target .zef file.
                TryChangeStateStateMachine(this.ExportProjectTrigger, filepath);
                return OperationResult.GetGoodOperationResult();
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::Analyze : Error catched : " + e.Message);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.COMPONENT_FORCED_TO_QUIT);
            }
        }

        public bool ImportHardwareCatalog()
        {
            throw new NotSupportedException();
        }
        // Dispose
        private void Dispose()
        {
            // Releases the PServer driver; it is reached only through the IDisposable interface.
            _oPServer.Dispose();
        }
        void IDisposable.Dispose()
        {
            Dispose();
        }
        #endregion

        #endregion

        #region Public Properties

        // Informations about Unity Installation
        public UNITY_INSTALLATION_STATE UnityInstallationState { get; private set; }
        /// <summary>
        /// Package and version are filled in by CheckUnityPackaging from the registry; they stay
        /// NO_UNITY and 0.0 when nothing was found.
        /// </summary>
        public UNITY_PACKAGE_INSTALLED UnityPackage { get; private set; }
        public int UnityMajorVersion { get; private set; }
        public int UnityMinorVersion { get; private set; }

        /// <summary>
        /// Version and package label; for example major 8, minor 10 and package UNITY_XL give
        /// 'V8.10XL'. It is null when no installation was detected, and the digits are not padded
        /// here, unlike the two-digit forms used elsewhere.
        /// </summary>
        public string UnityVersionPackage
        {
            get
            {
                if (this.UnityInstallationState != UNITY_INSTALLATION_STATE.UNITY_NOT_INSTALLED)
                {
                    string packagePrefix = "UNITY_";
                    return "V" + UnityMajorVersion.ToString() + "." + UnityMinorVersion.ToString()
                        + UnityPackage.ToString().Substring(UnityPackage.ToString().IndexOf(packagePrefix) + packagePrefix.Length);
                }
                return null;
            }

        }

        /// <summary>
        /// Installation folder read from the registry; the archiver is run from this folder.
        /// </summary>
        public string UnityInstallPath { get; private set; }

        #endregion

        #region Private Methods --> StateMachine management

        // State Not_Installed or Installed
        private void CheckUnityProInstalled()
        {
            // Resets to the not-installed values first; CheckUnityPackaging overwrites them when
            // it finds a package.
            this.UnityInstallationState = UNITY_INSTALLATION_STATE.UNITY_NOT_INSTALLED;
            this.UnityPackage = UNITY_PACKAGE_INSTALLED.NO_UNITY;
            this.UnityInstallPath = null;

            // This trigger moves the machine out of UNITY_NOT_INITIALIZED; from any other state it
            // is not permitted and is swallowed.
            TryChangeStateStateMachine(this.CheckUnityPackaging() == false ? UNITY_TRIGGER.GoToUnityIsNotInstalledState : UNITY_TRIGGER.GoToWaitStart);
        }

        // State Unity is started
        private void StartUnityPro()
        {
            // Entry point of the start chain; it blocks until LaunchUnityPro returns.
            TryChangeStateStateMachine(UNITY_TRIGGER.UpdateDTMCatalog);
        }

        // State Unity Catalog Update
        private void UpdateDTMCatalog()
        {
            // The flag is always true, so this always moves on to InitializeUnity.
            bool bIsCatalogUpdated = true;
            TryChangeStateStateMachine(bIsCatalogUpdated ? UNITY_TRIGGER.InitializeUnity : UNITY_TRIGGER.Error_UpdatingDTMCatalog);
        }

        // State Unity Pro is launched
        private void LaunchUnityPro()
        {
            var environment = ApplicationContext.Environment;
            // Takes the text after the first '_' of the package name, so UNITY_XLS gives XLS.
            string localPackage = UnityPackage.ToString().Substring( UnityPackage.ToString().IndexOf("_") + 1 );
            // With package XLS, major 10 and minor 0 this gives UnitySizerXLS_V10.00.xpdf.
            string fileName = _csXpdfFileName + localPackage + "_V"+this.UnityMajorVersion.ToString("00") + "." + this.UnityMinorVersion.ToString("00") +".xpdf";
            var pathFile = Path.Combine(environment.ResourcesPath, fileName);


            _log.Debug("Launching Unity with file context: " + pathFile);
            if (File.Exists(pathFile))
            {
                if (_oPServer.LaunchUnity(pathFile) == true)
                {
                    // Moves on only if the driver reports itself initialized after the launch.
                    TryChangeStateStateMachine(_oPServer.IsInitialized ? UNITY_TRIGGER.UnityInitialized : UNITY_TRIGGER.Error_InitializingUnity);
                }
                else
                {
                    _log.Error("Not able to launch Unity");
                }
            }
            else
            {
                _log.Error("UnityDriver::LaunchUnityPro : XPDF file context doesn't exist, Impossible to open Unity application !!!");
            }
        }

        /// <summary>
        /// Entry action of CREATING_PROJECT. Every path ends by firing ProjectCreated or
        /// Error_CreatingProject, except the empty-name return, which leaves the machine in
        /// CREATING_PROJECT.
        /// </summary>
        private void CreateNewProject(string cpuReference)
        {
            try
            {
                var projectName = _csProjectName;
                if (projectName.Length == 0)
                {
                    return;
                }

                PACCatalog spac = CatalogManager.Instance.GetCatalog<PACCatalog>();

                var uProduct = GetUnityProduct(cpuReference);
                // An unsupported CPU fails without calling the driver; otherwise the project is
                // created with the installed version's reference and version.
                bool bResult = (uProduct.IsSupported==false ? false: this._oPServer.NewProject(projectName, uProduct.Reference, uProduct.Version));

                // Create the project    
                {
                    if (bResult == true)
                    {
                        TryChangeStateStateMachine(UNITY_TRIGGER.ProjectCreated);
                    }
                    else
                    {
                        _log.Error("UnityDriver::CreateNewProject : Cannot create the project !!!");
                        TryChangeStateStateMachine(UNITY_TRIGGER.Error_CreatingProject);

                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::CreateNewProject : Error catched : " + e.Message);
                TryChangeStateStateMachine(UNITY_TRIGGER.Error_CreatingProject);

            }
        }

        /// <summary>
        /// Entry action of EDITING_PROJECT.
        /// </summary>
        private void ShowUnityPro()
        {
            if (_oPServer.ShowUnityPro() == false)
            {
                TryChangeStateStateMachine(UNITY_TRIGGER.Error_EditingProject);
            }
            else
            {
                // Polls every 500 ms on a background task so that a user closing the frame is
                // noticed.
                Task.Factory.StartNew(() => this.TaskThatChecksIfUnityFrameIsOpened( new TimeSpan(0,0,0,0,500) ) );
            }
        }

        /// <summary>
        /// Periodically checks whether the Unity frame is still displayed while it is visible
        /// </summary>
        private async void TaskThatChecksIfUnityFrameIsOpened(TimeSpan period)
        {
            // Loops while the frame is meant to be visible; once the state changes (hide, user
            // close, error or exit), the next test ends the loop.
            while (CurrentState == UNITY_STATE.EDITING_PROJECT)
            {
                await Task.Delay(period);
                // Fires UserClosedUnityFrame when the driver no longer reports the frame as
                // displayed, which ends the loop at its next test.
                CheckIfUnityFrameIsOpened(null, null);
                if (CurrentState == UNITY_STATE.EXITING)
                {
                    break;
                }
            }
            // End of the thread
        }

        /// <summary>
        /// Has an event-handler signature but is called directly by the polling task; it does
        /// nothing outside EDITING_PROJECT.
        /// </summary>
        private void CheckIfUnityFrameIsOpened (object sender, EventArgs e)
        {
            if (CurrentState == UNITY_STATE.EDITING_PROJECT)
            {
                if (_oPServer.IsUnityDisplayed == false)
                {
                    // Generate a trigger to change state to Unity frame not visible
                    TryChangeStateStateMachine(UNITY_TRIGGER.UserClosedUnityFrame);
                }
            }
        }
        /// <summary>
        /// Entry action for PROJECT_OPENED when reached through HideUnityFrame.
        /// </summary>
        private void HideUnityPro()
        {
            _oPServer.HideUnityPro(); //Autonomous mode
            UnityFrameWasClosedByUserEventSend();
        }

        /// <summary>
        /// Raises UnityFrameClosedByUserEvent with true when a handler is attached.
        /// </summary>
        private void UnityFrameWasClosedByUserEventSend()
        {
            if (UnityFrameClosedByUserEvent != null)
            {
                UnityFrameClosedByUserEvent(true);
            }
        }


        // Launch unitypro import of project
        // We cannot launch an import is unity is not started.
        // ImportUnityProject should be called after Unity Launch in steady state
        private void ImportUnityProject(string sPathFile)
        {
            // Import pipeline in the temporary project folder: copy the source as
            // FinalFileToImport.zef, extract its unitpro.xef, prune the XML, write it back into
            // the archive, then import the rebuilt archive. Each step runs only if the previous
            // one succeeded, and a single outcome trigger reports the whole chain.
            bool bResult = false;
            // Paths below are built by plain concatenation, so this folder path must end with a
            // directory separator.
            string TmpArchiveDirectory = ApplicationContext.Environment.TmpProjectFolder;
            string outputFileName = "FinalFileToImport.zef";

            try
            {
                if (!File.Exists(sPathFile))
                {
                    // A missing source file fails the import and returns the machine to
                    // NO_PROJECT_OPENED.
                    TryChangeStateStateMachine(UNITY_TRIGGER.Error_ImportingProject);
                    return;
                }

                // Overwrites any copy left by an earlier import.
                File.Copy(sPathFile, TmpArchiveDirectory + outputFileName , true);

                bResult = ExtractXefFileInto(TmpArchiveDirectory, outputFileName);

                if (bResult == true)
                    bResult = PrepareXefFileForSizerContext(TmpArchiveDirectory + UNITPRO_XEF);

                if (bResult == true)
                    bResult = UpdateXefFileIntoZefFile(TmpArchiveDirectory + outputFileName);

                if (bResult == true)
                    bResult = ImportProject(TmpArchiveDirectory + outputFileName);

                TryChangeStateStateMachine(bResult == true ? UNITY_TRIGGER.ProjectImported : UNITY_TRIGGER.Error_ImportingProject);
            }
            catch (Exception e)
            {
                _log.Error("Unity_Driver::ImportUnityProject : Error on PrepareAndImportFileForSizerContext : " + e.Message);
                TryChangeStateStateMachine(UNITY_TRIGGER.Error_ImportingProject);
            }
        }


        private void AnalyzeUnityProject()
        {
            // Reset first so that an analysis failing midway reports NOT_ANALYZED.
            ProjectAnalyzeState.State = PROJECT_ANALYZE_STATE.PROJECT_NOT_ANALYZED;

            try
            {
                if (_unityAnalyzeErrorList == null )
                {
                    _unityAnalyzeErrorList = new List<string>();
                }
                else
                {
                    _unityAnalyzeErrorList.Clear();
                }

                bool resultAnalyze = _oPServer.AnalyzeProject();

                // Fills the list with this run's messages; it was cleared above so earlier results
                // cannot leak in.
                bool resultGetError = _oPServer.GetErrorListAsString(_unityAnalyzeErrorList);
                // If the error list cannot be read, the analysis fails and the machine returns to
                // PROJECT_OPENED with the state left at NOT_ANALYZED.
                if (resultGetError == false)
                {
                    TryChangeStateStateMachine(UNITY_TRIGGER.Error_AnalyzingProject);
                    return;
                }

                bool bAnalyzed = true;
                // Any listed power-supply warning among the messages turns a passed analysis into
                // a failed one. For example, if the driver reports success but one message
                // contains 'There is no power supply in the rack', the state becomes
                // PROJECT_ANALYZE_FAILED.
                resultGetError = CheckUnityBadWarning(out bAnalyzed);
                resultAnalyze &= bAnalyzed;

                // The analysis passes only if both the driver's result and the warning scan
                // succeed.
                ProjectAnalyzeState.State = (resultAnalyze == true) ? PROJECT_ANALYZE_STATE.PROJECT_ANALYZE_PASSED : PROJECT_ANALYZE_STATE.PROJECT_ANALYZE_FAILED;

                // Update state machine with the trigger 
                _unity_StateMachine.Fire(UNITY_TRIGGER.ProjectAnalyzed);

            }
            catch (Exception e)
            {
                _log.Error("Unity_Driver::AnalyzeProject : " + e.Message);
                TryChangeStateStateMachine(UNITY_TRIGGER.Error_AnalyzingProject);
            }
        }

        // Launch unitypro export to project 

        private void ExportUnityProject(string filePath)
        {
            bool bResult = true;
            
            try
            {
                // The export file's folder and name are reused to extract and convert the XML.
                FileInfo zefFile = new FileInfo(filePath);
                
                // Assignment, not comparison: bResult takes the export result.
                if (bResult = _oPServer.bExportProject(filePath))
                {
                    bResult = ExtractXefFileInto(zefFile.DirectoryName, zefFile.Name);
                    if (bResult == true)
                    {
                        bResult = ConvertXefFileIntoXafFile(zefFile.DirectoryName);
                        if (!bResult)
                        {
                            _log.Error("UnityDriver::ExportProjectForSizerContext : Result = False : Bad convert of XEF File into XAF file");
                        }
                    }
                    else
                    {
                        _log.Error("UnityDriver::ExportProjectForSizerContext : Result = False : Bad extract of XEF File");
                    }
                    // Fired after a successful export even when extraction or conversion failed;
                    // those failures are only logged.
                    TryChangeStateStateMachine(UNITY_TRIGGER.ProjectExported);
                }
                else
                {
                    _log.Error("Unity_Driver::ExportProjectForSizerContext : Result = False : project is not exported");
                    TryChangeStateStateMachine(UNITY_TRIGGER.Error_ExportingProject);
                }
            }
            catch (Exception e)
            {
                _log.Error("Unity_Driver::ExportProjectForSizerContext : Error on Export : " + e.Message);
                TryChangeStateStateMachine(UNITY_TRIGGER.Error_ExportingProject);
            }

        }

        /// <summary>
        /// Entry action of CLOSING_PROJECT; success needs the driver to confirm the close and to no
        /// longer report an open project.
        /// </summary>
        private void CloseProject()
        {
            try
            {
                bool bResult = _oPServer.CloseProject();

                if (bResult && (this.IsProjectOpened == false))
                {
                    // A closed project has no valid analysis, so the analysis state is reset.
                    this.ProjectAnalyzeState.State = PROJECT_ANALYZE_STATE.PROJECT_NOT_ANALYZED;
                    TryChangeStateStateMachine(UNITY_TRIGGER.ProjectClosed);
                }
                else
                {
                    TryChangeStateStateMachine(UNITY_TRIGGER.Error_ClosingProject);
                }
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::CloseProject : Error on Export : " + e.Message);
                TryChangeStateStateMachine(UNITY_TRIGGER.Error_ClosingProject);
            }

        }

        /// <summary>
        /// Entry action of EXITING.
        /// </summary>
        private void ExitUnity()
        {
            if (_oPServer.CloseUnity())
            {
                TryChangeStateStateMachine(UNITY_TRIGGER.UnityExited);
            }
            else
            {
                TryChangeStateStateMachine(UNITY_TRIGGER.Error_Exiting);
            }
        }

        /// <summary>
        /// Entry action after an update error; bOK is always true, so it always fires ErrorChecked
        /// and returns to PROJECT_OPENED.
        /// </summary>
        private void CheckErrorOfUpdatingConfiguration()
        {
            bool bOK = true;
            TryChangeStateStateMachine(bOK ? UNITY_TRIGGER.ErrorChecked : UNITY_TRIGGER.ErrorNotChecked);
        }

        /// <summary>
        /// Same as CheckErrorOfUpdatingConfiguration, for the timeout path.
        /// </summary>
        private void CheckTimeoutOfUpdatingConfiguration()
        {
            bool bOK = true;
            TryChangeStateStateMachine(bOK ? UNITY_TRIGGER.ErrorChecked : UNITY_TRIGGER.ErrorNotChecked);
        }

        /// <summary>
        /// Always fires HWCatalogImported, which returns the machine to UNITY_NOT_INITIALIZED.
        /// </summary>
        private void ImportHWCatalog()
        {
            bool bOK = true;
            TryChangeStateStateMachine(bOK ? UNITY_TRIGGER.HWCatalogImported : UNITY_TRIGGER.Error_ImportingHWCatalog);
        }
        /// <summary>
        /// A new timer is made on each entry; DispatcherTimer raises Tick on the dispatcher of the
        /// thread that created it.
        /// </summary>
        private void StartTimeOut_UpdateConfiguration()
        {
            _timeoutUpdateConfiguration = new DispatcherTimer();
            _timeoutUpdateConfiguration.Tick += Timeout_UpdateConfiguration;
            // Twenty seconds; a configuration call still running after that is treated as timed
            // out.
            _timeoutUpdateConfiguration.Interval = new TimeSpan(0, 0, 0, 20, 0);
            _timeoutUpdateConfiguration.Start();
        }

        /// <summary>
        /// Runs on every exit from UPDATING_CONFIGURATION, which always follows the entry that
        /// created the timer, so the field is set.
        /// </summary>
        private void StopTimeOut_UpdateConfiguration()
        {
            _timeoutUpdateConfiguration.Stop();
        }

        /// <summary>
        /// Moves the machine to UPDATING_CONFIGURATION_ERROR, whose entry action returns it to
        /// PROJECT_OPENED; leaving UPDATING_CONFIGURATION stops the timer.
        /// </summary>
        private void Timeout_UpdateConfiguration(object sender, EventArgs e)
        {
            TryChangeStateStateMachine(UNITY_TRIGGER.Error_Timeout_UpdateConfiguration);
        }

        #endregion

        #region Unity test and configuration for initialization unity

        /// <summary>
        /// Probes the packages in the order XL, XLS, L, S and keeps the first one with a registry
        /// path and a version of at least 08.00; once one matches, the rest are not checked. The
        /// fields are reset first, so a failed probe leaves the not-installed values and an empty
        /// install path.
        /// </summary>
        public bool CheckUnityPackaging()
        {
            try
            {
                this.UnityInstallationState = UNITY_INSTALLATION_STATE.UNITY_NOT_INSTALLED;
                this.UnityPackage = UNITY_PACKAGE_INSTALLED.NO_UNITY;
                this.UnityMajorVersion = 0;
                this.UnityMinorVersion = 0;
                this.UnityInstallPath = "";

                if ((this.CheckUnityPackaging("XL", UNITY_PACKAGE_INSTALLED.UNITY_XL) == true)
                    || (this.CheckUnityPackaging("XLS", UNITY_PACKAGE_INSTALLED.UNITY_XLS) == true)
                    || (this.CheckUnityPackaging("L", UNITY_PACKAGE_INSTALLED.UNITY_L) == true)
                    || (this.CheckUnityPackaging("S", UNITY_PACKAGE_INSTALLED.UNITY_S) == true))
                {
                    return true;
                }
                _log.Debug("Wrong Unity package or version. Initialization not started");
                return false;
            }
            catch (Exception e)
            {
                _log.Error("EnvironmentPath::CheckUnityPackaging : Error catched : " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Reads the 32-bit registry view of HKLM. The package is accepted when its path exists,
        /// its version is 08.00 or later and it is newer than the version already stored (00.00
        /// after the reset); package, version and path are then recorded.
        /// </summary>
        private bool CheckUnityPackaging(string sPackage, UNITY_PACKAGE_INSTALLED pack)
        {
            try
            {
                using (var hklm = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32))
                {
                    var unitypath = this.GetUnityPathFromRegistry(sPackage, hklm);

                    if (unitypath != null)
                    {
                        int iMajorVersion = this.GetUnityMajorVersionFromRegistry(sPackage, hklm);
                        int iMinorVersion = this.GetUnityMinorVersionFromRegistry(sPackage, hklm);
                        // Two-digit form; for example 8 and 10 give '08.10'.
                        string sVersion = string.Format("{0:00}.{1:00}", iMajorVersion, iMinorVersion);

                        if ((CompareTools.IsVersion1LowerVersion2(UNITY_VERSION_V8_0, sVersion) == true)
                            || (CompareTools.IsVersion1EqualsVersion2(UNITY_VERSION_V8_0, sVersion) == true))
                        {
                            if (CompareTools.IsVersion1LowerVersion2(string.Format("{0:00}.{1:00}", this.UnityMajorVersion, this.UnityMinorVersion), string.Format("{0:00}.{1:00}", iMajorVersion, iMinorVersion)) == true)
                            {
                                this.UnityPackage = pack;
                                this.UnityMajorVersion = iMajorVersion;
                                this.UnityMinorVersion = iMinorVersion;
                                this.UnityInstallPath = unitypath;

                                // Maps 08.10, 10.00 and 11.00 to their installed states; any other
                                // accepted version, such as 08.00, becomes UNITY_NOT_HANDLED but
                                // still counts as found.
                                this.UnityInstallationState = CompareTools.IsVersion1EqualsVersion2(sVersion, UNITY_VERSION_V8_1) ? UNITY_INSTALLATION_STATE.UNITY_V8_1_INSTALLED :
                                                               CompareTools.IsVersion1EqualsVersion2(sVersion, UNITY_VERSION_V10_0) ? UNITY_INSTALLATION_STATE.UNITY_V10_0_INSTALLED :
                                                               CompareTools.IsVersion1EqualsVersion2(sVersion, UNITY_VERSION_V11_0) ? UNITY_INSTALLATION_STATE.UNITY_V11_0_INSTALLED : UNITY_INSTALLATION_STATE.UNITY_NOT_HANDLED;
                                return true;
                            }
                        }

                    }

                }
            }
            catch (Exception e)
            {
                _log.Error("Issue when reading Unity version : " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Returns the Path value of the package's install subkey, or null when the subkey is
        /// absent or reading throws; a null path makes the package count as not installed.
        /// </summary>
        private string GetUnityPathFromRegistry(string package, Microsoft.Win32.RegistryKey key)
        {
            try
            {
                if (key != null)
                {
                    string currentKey = key.Name;
                    // The package name replaces {0}, for example 'XL' on the first probe.
                    string installKey = string.Format(_csRegKey + _csUnityProduct + _csUnityInstall, package);
                    string fullKeytDump = currentKey + "\\" + installKey;

                    using (var rkVal = key.OpenSubKey(installKey, false))
                    {
                        if (rkVal != null)
                        {
                            return (string)rkVal.GetValue(_csValKeyPath);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                _log.Error("Cannot read Unity registry : " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// Takes the first two characters of the version string, so '08.10' gives 8; a non-numeric
        /// prefix leaves 0.
        /// </summary>
        private int GetUnityMajorVersionFromRegistry(string package, Microsoft.Win32.RegistryKey key)
        {
            try
            {
                String sVersion = this.GetUnityVersionFromRegistry(package, key);
                if (sVersion != null)
                {
                    int iMajorVersion;
                    Int32.TryParse(sVersion.Substring(0, 2), out iMajorVersion);
                    return iMajorVersion;
                }
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::GetUnityMajorVersionFromRegistry : Error catched : " + e.Message);
            }

            return 0;
        }
        /// <summary>
        /// Takes the two characters starting at index 3, so '08.10' gives 10.
        /// </summary>
        private int GetUnityMinorVersionFromRegistry(string package, Microsoft.Win32.RegistryKey key)
        {
            try
            {
                String sVersion = this.GetUnityVersionFromRegistry(package, key);
                if (sVersion != null)
                {
                    int iMinorVersion;
                    Int32.TryParse(sVersion.Substring(3, 2), out iMinorVersion);
                    return iMinorVersion;
                }
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::GetUnityMinorVersionFromRegistry : Error catched : " + e.Message);
            }

            return 0;
        }

        /// <summary>
        /// Reads the Version value from the package's product key, without the install suffix; it
        /// returns an empty string when the key is absent.
        /// </summary>
        private string GetUnityVersionFromRegistry(string package, Microsoft.Win32.RegistryKey key)
        {
            try
            {
                if (key != null)
                {
                    string currentKey = key.Name;
                    string installKey = string.Format(_csRegKey + _csUnityProduct, package);
                    string fullKeytDump = currentKey + "\\" + installKey;

                    using (var rkVal = key.OpenSubKey(installKey, false))
                    {
                        if (rkVal != null)
                        {
                            return (string)rkVal.GetValue(_csValKeyVersion);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::GetUnityVersionFromRegistry : Error catched : " + e.Message);
            }

            return "";
        }

        /// <summary>
        /// Final import step: the rebuilt archive must exist and the driver's import must succeed.
        /// </summary>
        private bool ImportProject(string fileName)
        {
            try
            {
                if (File.Exists(fileName) == true)
                {

                    bool bResult = this._oPServer.bImportProject(fileName);
                    if (bResult == true)
                        return true;
                    else
                    {
                        _log.Error("UnityDriver::ImportProject : Cannot create the project !!!");
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Unity_Driver::ImportProject : Error on Import : " + e.Message);
            }
            return false;
        }

        /// <summary>
        /// Extract the xef file from ZEF archive.
        ///   It uses the 7-zip utility via the external process interface.
        /// </summary>
        /// <param name="sPath">Path to use	to extract files.</param>
        public bool ExtractXefFileInto(string sPath, string sZEFFileName)
        {
            bool bRes = false;
            try
            {
                // Clean folder
                string sXefFilePath = Path.Combine(sPath, UNITPRO_XEF);
                // A stale copy is deleted first, so the existence check below reflects only this
                // extraction.
                if (File.Exists(sXefFilePath))
                {
                    File.Delete(sXefFilePath);
                }

                // Extract xef file
                // Params setting
                ProcessStartInfo pInfo = new ProcessStartInfo();
                pInfo.WindowStyle = ProcessWindowStyle.Hidden;
                pInfo.CreateNoWindow = true;
                pInfo.UseShellExecute = false;
                pInfo.FileName = Path.Combine(this.UnityInstallPath, ZIP_EXE);

                string sPathParam = '\"' + sPath + '\"';
                string sZipFile = '\"' + Path.Combine(sPath, sZEFFileName) + '\"';

                // Only the named entry is extracted, into sPath.
                pInfo.Arguments = "x -o" + sPathParam + " " + sZipFile + " " + UNITPRO_XEF;

                Process oProc;
                // When the archive is missing, the archiver is not run and the result stays false.
                if (File.Exists(Path.Combine(sPath, sZEFFileName)) == true)
                {
                    oProc = Process.Start(pInfo);
                    // Waits for the archiver to finish; the existence check below decides the
                    // result.
                    oProc.WaitForExit();
                    bRes = true;
                }

                if (bRes == true)
                    bRes = File.Exists(Path.Combine(sPath, UNITPRO_XEF));
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::ExtractXefFileInto : " + e.Message);
                bRes = false;
            }
            return bRes;
        }


        // Remove unnecessary data of file xef
        private bool PrepareXefFileForSizerContext(string sXEFFileName)
        {
            // Keeps only the listed top-level sections under ZEFExchangeFile, removes every other
            // child, then saves the file in place.
            bool bRes = false;
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while it loads.
            xDoc.XmlResolver = null;
            try
            {
                if (File.Exists(sXEFFileName) == true)
                {
                    xDoc.Load(sXEFFileName);

                    // Extract project data
                    XmlNode projNode = xDoc.GetElementsByTagName("ZEFExchangeFile")[0];
                    // Indexing [0] gives null when the ZEFExchangeFile element is absent; the
                    // exception that follows is logged and the method returns false.
                    if (projNode.HasChildNodes)
                    {
                        // Walks the children backwards so that removing one does not shift the
                        // indices still to be visited.
                        for (int i = projNode.ChildNodes.Count; i > 0; i--) 
                        {
                            XmlNode child = projNode.ChildNodes.Item(i-1);

                            switch (child.Name)
                            {
                                case "fileHeader":
                                    continue;
                                case "contentHeader":
                                    continue;
                                case "commParameters":
                                    continue;
                                case "IOConf":
                                    continue;
                                case "dataBlock":
                                    continue;
                                case "DTMConfiguration":
                                    continue;
                                case "settings":
                                    continue;
                                default:
                                    break;
                            }
                            // Reached only from the default case; the named sections hit continue,
                            // so they are kept.
                            projNode.RemoveChild(child);
                        }
                    }
                    xDoc.Save(sXEFFileName);
                    bRes = true;
                }
            }
            catch (Exception e)
            {
                _log.Error("UnityDriver::PrepareXefFileForSizerContext : " + e.Message);
            }

            return bRes;
        }

        /// <summary>
        /// Extract the FULL zef archive.
        ///  It uses the 7-zip utility via the external process interface.
        /// </summary>
        /// <param name="sPath">Path to use to extract files.</param>
        public bool ExtractFullZef(string sPath, string sZefFileName)
        {
            // Extracts every entry of the archive into the out subfolder, recreating that folder
            // first; success means unitpro.xef appears there.
            bool bRes = false;
            try
            {
                // Get TMP path
                string sTmp = Path.Combine(sPath, TMP_ZEF_EXTRACT_DIR);

                // Make sure the zef file exists
                string sZefFilePath = Path.Combine(sPath, sZefFileName);
                if (!File.Exists(sZefFilePath))
                {
                    return false;
                }

                // Delete TMP folder
                if (Directory.Exists(sTmp))
                {
                    Directory.Delete(sTmp);
                }

                // Create tmp folder
                Directory.CreateDirectory(sTmp);

                // Params setting
                ProcessStartInfo pInfo = new ProcessStartInfo();
                pInfo.WindowStyle = ProcessWindowStyle.Hidden;
                pInfo.CreateNoWindow = true;
                pInfo.UseShellExecute = false;
                pInfo.FileName = Path.Combine(this.UnityInstallPath, ZIP_EXE);

                // Extract zef
                pInfo.Arguments = "x -o\"" + sTmp + "\" \"" + sZefFilePath + "\" *";

                // Execute
                Process oProc = Process.Start(pInfo);
                oProc.WaitForExit();
                bRes = true;

                // Check the extracted xef file existence
                if (bRes == true)
                {
                    string projOut = Path.Combine(sTmp, UNITPRO_XEF);
                    bRes = File.Exists(projOut);
                }
            }
            catch (Exception e)
            {
                _log.Error("Cannot extract ZEF file: " + e.Message);
                bRes = false;
            }


            return bRes;
        }
        /// <summary>
        /// Compress the folder give as parameter into a ZEF archive.
        ///  It uses the 7-zip utility via the external process interface.
        /// </summary>
        /// <param name="sPath">path where are situated the files to compress.</param>
        public bool CompressFullZef(string sPath, string sZefFileName)
        {
            // Builds a zip-format archive from everything in the out subfolder, replacing any
            // archive with the same name; the out folder must already exist.
            bool bRes = false;
            try
            {
                // Get path to out direcity
                string sTmp = Path.Combine(sPath, TMP_ZEF_EXTRACT_DIR);
                string sZefFilePath = Path.Combine(sPath, sZefFileName);

                // Check archive folder
                if (!Directory.Exists(sTmp))
                {
                    return false;
                }

                // Delete a previously created zef
                if (File.Exists(sZefFilePath))
                {
                    // Deleted first so the archive is rebuilt rather than added to, and so the
                    // existence check below reflects this run.
                    File.Delete(sZefFilePath);
                }

                // Params setting
                ProcessStartInfo pInfo = new ProcessStartInfo();
                pInfo.WindowStyle = ProcessWindowStyle.Hidden;
                pInfo.CreateNoWindow = true;
                pInfo.UseShellExecute = false;
                pInfo.FileName = Path.Combine(this.UnityInstallPath, ZIP_EXE);

                // Archive zef
                // Params : a -tzip -r "SizerPathProjectName1.zef" "SizerPathProjectName1\out\*"
                pInfo.Arguments = "a -tzip -r \"" + sZefFilePath + "\" \"" + Path.Combine(sTmp, "*") + "\"";

                // Execute
                Process oProc = Process.Start(pInfo);
                oProc.WaitForExit();
                bRes = true;

                if (bRes == true)
                    bRes = File.Exists(sZefFilePath);

            }
            catch (Exception e)
            {
                _log.Error("Cannot compress ZEF file: " + e.Message);
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// Replaces unitpro.xef inside the archive with the pruned copy: extract all entries to
        /// out, copy the pruned file over the extracted one, recompress, then delete out whether or
        /// not the steps succeeded.
        /// </summary>
        private bool UpdateXefFileIntoZefFile(string sZefFileName)
        {
            bool bRes = false;

            // Extract ZEF to out subdirectory
            bRes = ExtractFullZef(ApplicationContext.Environment.TmpProjectFolder, sZefFileName);

            // Put the prepared unitypro.xef into the zef
            string sToDir = Path.Combine(ApplicationContext.Environment.TmpProjectFolder, TMP_ZEF_EXTRACT_DIR);
            string sFromProj = Path.Combine(ApplicationContext.Environment.TmpProjectFolder, UNITPRO_XEF);
            if (File.Exists(sFromProj))
            {
                // Overwrites the extracted unitpro.xef so the recompressed archive carries the
                // pruned XML.
                File.Copy(sFromProj, Path.Combine(sToDir, UNITPRO_XEF), true);

                // Archive full zef
                if (bRes == true)
                    bRes = CompressFullZef(ApplicationContext.Environment.TmpProjectFolder, sZefFileName);
            }

            // Destroy temporary directory
            if (Directory.Exists(sToDir))
            {
                Directory.Delete(sToDir, true);
            }

            return bRes;

        }

        /// <summary>
        /// Applies the xef2xaf.xslt stylesheet from the resources folder to the extracted XML and
        /// writes UNITPRO_XAF beside it; returns false when either input file is missing.
        /// </summary>
        private bool ConvertXefFileIntoXafFile(string sPath)
        {
            bool bRes = false;
            try
            {
                string sXefFilePath = Path.Combine(sPath, UNITPRO_XEF);
                string sXafFilePath = Path.Combine(sPath, UNITPRO_XAF);
                string sResourcesPath = ApplicationContext.Environment.ResourcesPath;
                string sXsltFilePath = Path.Combine(sResourcesPath, XSLT_FILE);
                if (File.Exists(sXefFilePath) && File.Exists(sXsltFilePath))
                {
                    xsltConverter converter = new xsltConverter(sXsltFilePath);
                    bRes =  converter.Convert(sXefFilePath, sXafFilePath);
                }

            }
            catch (Exception e)
            {
                _log.Error("ExpertModeViewModel::ConvertXefFileIntoXafFile : " + e.Message);
            }
            return bRes;
        }

        #endregion

        #region Does Unity report bad warning
        /// <summary>
        /// Sets bAnalyzed to false when any collected message contains any of the listed warning
        /// texts; returns false only if the scan throws.
        /// </summary>
        private bool CheckUnityBadWarning(out bool bAnalyzed)
        {
            bool bResult = false;
            bAnalyzed = true;
            try
            {
                foreach (string s in _unityAnalyzeErrorList)
                {
                    foreach (string bad in this._unityBadWarningList)
                    {
                        if (s.Contains(bad) == true)
                        {
                            bAnalyzed = false;
                            // Stops checking this message only; the remaining messages are still
                            // scanned.
                            break;
                        }
                    }
                }

                bResult = true;
            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("UnityDriver::CheckUnityBadWarning : Error catched : " + e.Message);
                bResult = false;
            }
            return bResult;


        }
        #endregion
    }
}
