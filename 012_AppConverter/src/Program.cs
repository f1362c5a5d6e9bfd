/*
 * Checks whether a project file or folder needs conversion and, unless only testing, converts it.
 * Main validates the switch and path arguments first. Init then sets the static environment paths,
 * registers the environment in ApplicationContext, builds the converter and models, and subscribes
 * a console printer for user log events. Only after Init can the converter queries run, because
 * they read ApplicationContext.Environment.ProjectFolder. All state lives in static fields written
 * by Main, TestSwitch and Init and read by the two converter wrappers. The process exit code is 1
 * for success and 0 for any error or when no conversion is needed.
 */
using System;
using System.IO;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.BillOfMaterial;
using MELSALIO.PSxBuilder.AppConverter.V2.ConfigurationBuilder;
using MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit;
using MELSALIO.PSxBuilder.AppConverter.V2.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.ProjectInfo;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;

namespace AppConverter
{
    class Program
    {
        /// <summary>
        /// Main returns these as the process exit code, so a successful run exits with 1 and every
        /// failure exits with 0.
        /// </summary>
        public const int SUCCESSFUL = 1;
        public const int ERROR = 0;

        /// <summary>
        /// Set by the -t switch; Main then returns the conversion test result as the exit code
        /// without converting.
        /// </summary>
        private static bool __onlyTestIfConvertionIsRequired = false;
        private static bool __convertionIsRequired = false;
        // Simulate application resources.
        private static IEnvironment __environment = null;

        private static string __convertionInput = null;
        /// <summary>
        /// True when the second argument names an existing file. It selects the file form of the
        /// converter calls and makes Init use the default folders instead of a workspace.
        /// </summary>
        private static bool __isInputFile = false;
        /// <summary>
        /// Stays null when no third argument is given, and ConvertProject then passes null as the
        /// output file.
        /// </summary>
        private static string __convertionOutput = null;


        #region PSx models

        private static ProjectInformationModel __projectInformationModel = null;
        private static PlantModel __plantModel = null;
        private static ControlUnitModel __controlUnitModel = null;
        private static QuotationModel __quotationModel = null;
        private static BOMModel __billOfMaterialModel = null;
        private static AutomaticConfigurationModel __autoConfModel = null;
        /// <summary>
        /// Holds the UserLog subscription that Init registers with the event manager.
        /// </summary>
        private static EventEnabler __userlogEvent = null;
        private static ConfigurationEditorModel __controlUnitEditionModel = null;
        /// <summary>
        /// Created in Init and used by both the test and the conversion, so it is null until Init
        /// has run.
        /// </summary>
        private static MELSALIO.PSxBuilder.AppConverter.Converter __converter = null;
        private static string __logFileName;

        private static ConfigurationBuilder __builder;
        #endregion

        /// <summary>
        /// Display usage and logs some informations.
        /// </summary>
        /// <param name="issueDescription">Some more information</param>
        /// <param name="displayUsage">Should we display usage ?</param>
        private static void DisplayUsage(string issueDescription = null, bool displayUsage = true)
        {
            // A null or empty description prints nothing, so a call with no arguments prints only
            // the format lines.
            if (!String.IsNullOrEmpty(issueDescription))
            {
                Console.WriteLine("Information:");
                Console.WriteLine(issueDescription);
            }

            // Passed false when there is only a status message to show, such as no conversion
            // being required.
            if (!displayUsage)
                return;

            Console.WriteLine("Format:");
            Console.WriteLine(" AppConverter [-t] [-c] file [optional output file]");
            Console.WriteLine(" AppConverter [-t] [-c] folder [optional output file]");
            Console.WriteLine("Switch: -t Test input file (don't save output)");
            Console.WriteLine("Switch: -c Convert input file (reuse file name as output if output name not specified)");
        }

        /// <summary>
        /// Main entry point.
        /// </summary>
        /// <param name="args">Program arguments</param>
        /// <returns>Operation result</returns>
        static int Main(string[] args)
        {
            // A switch and a path are both required; for example "AppConverter -t" alone exits
            // here with 0.
            if (args.Length < 2)
            {
                DisplayUsage();

                return ERROR;
            }

            // The first argument must be -t or -c; anything else, including a path, fails with
            // "Wrong switch".
            int retVal = TestSwitch(args[0]);

            if (retVal == ERROR)
                return ERROR;

            if (String.IsNullOrEmpty(args[1]))
            {
                DisplayUsage("Missing second argument (folder or file)");

                return ERROR;
            }

            // With firstArgument false, a second switch as in "-t -c" is rejected, while any other
            // text is accepted as the path.
            retVal = TestSwitch(args[1], false);

            if (retVal == ERROR)
                return ERROR;

            __convertionInput = args[1];

            // A path that exists as a file is treated as one project file; otherwise it must be an
            // existing folder.
            __isInputFile = File.Exists(__convertionInput);

            if (!__isInputFile && !Directory.Exists(__convertionInput))
            {
                DisplayUsage(String.Format("Folder or file {0} does not exist", __convertionInput));

                return ERROR;
            }

            // A folder becomes the workspace Init derives its paths from, while file input keeps
            // the default application data folders. This call must come before the converter calls
            // below, which need __converter and ApplicationContext.Environment.
            Init(__isInputFile ? null : __convertionInput);

            // Test if output is specified.
            if (args.Length > 2 && !String.IsNullOrEmpty(args[2]))
            {
                __convertionOutput = args[2];
            }

            retVal = TestIfConvertionIsRequired();

            // In test mode the test result is the exit code itself: 1 when conversion is required,
            // 0 when it is not.
            if (__onlyTestIfConvertionIsRequired)
                return retVal;

            if (retVal == ERROR)
            {
                DisplayUsage("No convertion is required", false);

                return retVal;
            }

            // 2. Convert
            return ConvertProject();
        }

        /// <summary>
        /// Test if switch exists.
        /// </summary>
        /// <param name="argument">Command line argument</param>
        /// <param name="firstArgument">Is it the first argument ?</param>
        /// <returns>Operation result, equals ERROR if test failed</returns>
        private static int TestSwitch(string argument, bool firstArgument = true)
        {
            // Only exact, case-sensitive matches count as switches, so "-T" falls to the default
            // branch.
            switch (argument)
            {
                case "-t":
                    if (!firstArgument)
                    {
                        DisplayUsage("Only one switch is supported");

                        return ERROR;
                    }

                    __onlyTestIfConvertionIsRequired = true;

                    break;

                case "-c":
                    if (!firstArgument)
                    {
                        DisplayUsage("Only one switch is supported");

                        return ERROR;
                    }

                    __convertionIsRequired = true;

                    break;

                // An unknown value is an error as the first argument but passes through as the
                // path when it is the second.
                default:
                    if (firstArgument)
                    {
                        DisplayUsage("Wrong switch");

                        return ERROR;
                    }
                    break;
            }

            return SUCCESSFUL;
        }

        private readonly object _locker = new object();

        /// <summary>
        /// Init application resources.
        /// </summary>
        private static void Init(string workspace = null)
        {
            // Every static path below is assigned before GetInstance is called.
            SimpleEnvironment.InstallPathInit = AppDomain.CurrentDomain.BaseDirectory;

            SimpleEnvironment.SavedApplicationsDirectoryPathInit = FileUtilities.CreateDirectory(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments),
                Constants.COMPANY_NAME,
                Constants.PSX_BUILDER_DIRECTORY));

            // The simple environment, need some dependencies, and get instance needs to know if paths for sub folders are set.

            SimpleEnvironment.AppDataBasePathInit = string.IsNullOrEmpty(workspace) || !Directory.Exists(workspace) ?
                FileUtilities.CreateDirectory(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                    Constants.COMPANY_NAME,
                    Constants.PSX_BUILDER_DIRECTORY)) 
                : Path.Combine(workspace, @"..\..\");

            // Take a workspace C:\W\Projects\P1 as an example. The data base path is that folder
            // plus ..\..\, which refers to C:\W. The temporary projects path is that folder plus
            // ..\, which refers to C:\W\Projects and is created if needed. Without an existing
            // workspace, both paths fall back to folders created under the user's application
            // data.
            SimpleEnvironment.TemporaryProjectsPathInit = string.IsNullOrEmpty(workspace) || !Directory.Exists(workspace) ?
                FileUtilities.CreateDirectory(Path.Combine(SimpleEnvironment.AppDataBasePathInit,
                    Constants.PROJECTS_DIRECTORY))
                    : FileUtilities.CreateDirectory(Path.Combine(workspace, @"..\"));

            // The simple environment, need some dependencies, and get instance needs to know if paths for sub folders are set.

            SimpleEnvironment.ResourcesPathInit = Path.Combine(SimpleEnvironment.InstallPathInit, Constants.PSX_BUILDER_RESOURCE_DIRECTORY);

            // Both flags are true only when no workspace is given, which happens only for file
            // input.
            __environment = SimpleEnvironment.GetInstance(workspace, string.IsNullOrEmpty(workspace), string.IsNullOrEmpty(workspace));

            // Once initialized, we can store it in application context singleton.
            ApplicationContext.ForceEnvironment(__environment);


            // Build PSx models
            #region Models

            // Converter
            __converter = new MELSALIO.PSxBuilder.AppConverter.Converter();

            // Project information
            __projectInformationModel = new ProjectInformationModel();

            // Plant
            __plantModel = new PlantModel();

            // Control unit and configuration builder
            __builder = ConfigurationBuilder.Instance;
            // The builder is a shared instance and is initialised here before the control unit
            // model is built.
            __builder.Init();

            __controlUnitModel = new ControlUnitModel();

            // Auto conf
            __autoConfModel = new AutomaticConfigurationModel();

            // Control unit
            __controlUnitEditionModel = new ConfigurationEditorModel("TOTO");
            __controlUnitEditionModel.Init("TUTU");
            
            // Bill of material
            __quotationModel = new QuotationModel();
            __billOfMaterialModel = new BOMModel();

            #endregion

            // User log event model.
            __userlogEvent = new EventEnabler(
                new IEventPattern[]
                {
                    new EventPattern
                    {
                        // Only events of the UserLog family reach OnUserLogEventReceived, so user
                        // log events raised after the subscription are printed to the console.
                        Family = "UserLog",
                        OnEventRaised = OnUserLogEventReceived
                    }
                }
            );

            // Subscribe to user log event.
            ApplicationContext.EventManager.Subscribe(__userlogEvent);
        }

        private static void OnUserLogEventReceived(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // A null event is ignored rather than printed.
            if (theEvent != null)
                Console.WriteLine(theEvent.Message);
        }

        private static int ConvertProject()
        {
            // The project folder always comes from the environment. The input file is passed only
            // for file input, and the output only when a third argument was given.
            // IsOperationSuccessful maps to 1 or 0.
            return __converter.FromProject(
                new DirectoryEventArgs(ApplicationContext.Environment.ProjectFolder),
                __isInputFile ? new FileEventArgs(__convertionInput) : null,
                    string.IsNullOrEmpty(__convertionOutput) ? null : new FileEventArgs(__convertionOutput)).IsOperationSuccessful ? SUCCESSFUL : ERROR;
        }

        private static int TestIfConvertionIsRequired()
        {
            // For folder input the environment's project folder is tested instead of the raw path,
            // so the workspace set up in Init decides what is checked.
            return (__isInputFile ? 
                __converter.IsConvertionRequiredForProjectFile(new FileEventArgs(__convertionInput)) :
                __converter.IsConvertionRequiredForProjectFile(new DirectoryEventArgs(ApplicationContext.Environment.ProjectFolder))) ? SUCCESSFUL : ERROR;
        }
    }
}
