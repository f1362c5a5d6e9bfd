/*
 * Names string identifiers by feature area, with nested classes splitting each area into Events
 * and Extensibility names. Because they are const, callers compile the values in, so changing one
 * requires rebuilding every assembly that uses it.
 */
namespace ALVATRO.ToolPattern
{
    public static class Constants
    {
        public static class DataExchange
        {
            /// <summary>
            /// URIs for notifications that data has been registered with or requested from the data
            /// exchange.
            /// </summary>
            public static class Events
            {
                public const string Registered = "http://vendor.example/workbench/data/registered";
                public const string Requested = "http://vendor.example/workbench/data/requested";
            }
        }

        public static class Help
        {
            public static class Events
            {
                public const string ContextualHelp = "http://vendor.example/workbench/help/ShowContextualHelp";
            }

            /// <summary>
            /// URI for the help provider extension point.
            /// </summary>
            public static class Extensibility
            {
                public const string HelpProvider = "http://vendor.example/workbench/help";
            }
        }

        public static class Localization
        {
            /// <summary>
            /// URI for the localization resource provider extension point.
            /// </summary>
            public static class Extensibility
            {
                public const string ResourceProvider = "http://vendor.example/presentation/localization";
            }
        }

        public static class Login
        {
            public static class Events
            {
                /// <summary>
                /// URI for the event that opens the login.
                /// </summary>
                public const string Open = "http://vendor.example/workbench/login/open";
            }
        }

        public static class Parameters
        {
            public static class Events
            {
                /// <summary>
                /// Unlike its neighbours this value is a bare name, not a URI, so listeners must
                /// compare against this exact text.
                /// </summary>
                public const string ParameterValueChanged = "ParameterValueChanged";
            }

            public static class Extensibility
            {
                /// <summary>
                /// URI for the parameters configuration extension point.
                /// </summary>
                public const string ParametersConfiguration = "http://vendor.example/workbench/parameters/configuration";
            }
        }

        public static class Security
        {
            public static class Events
            {
                /// <summary>
                /// The three security events are distinguished only by their final path segment.
                /// </summary>
                public const string LoggedIn = "http://vendor.example/workbench/security/loggedin";
                public const string LoggingOut = "http://vendor.example/workbench/security/loggingout";
                public const string LoggedOut = "http://vendor.example/workbench/security/loggedout";
            }
        }

        public static class Shell
        {
            public static class Events
            {
                /// <summary>
                /// Started and Closing do not share the host used by Closed and the other shell
                /// entries, so match the full string rather than a common prefix.
                /// </summary>
                public const string Started = "http://zallanex-electric.com/workbench/shell/started";
                public const string Closing = "http://zallanex-electric.com/workbench/shell/closing";
                public const string Closed = "http://vendor.example/workbench/shell/closed";
                public const string DisplayModeChange = "http://vendor.example/workbench/shell/contextualdisplaymodechange";
                public const string DragEnter = "http://vendor.example/workbench/shell/dragenter";
                public const string DragOver = "http://vendor.example/workbench/shell/dragover";
                public const string DragLeave = "http://vendor.example/workbench/shell/dragleave";
                public const string Drop = "http://vendor.example/workbench/shell/drop";
            }

            /// <summary>
            /// URIs for the shell's extension points, such as views, tools, help and the tool bar.
            /// </summary>
            public static class Extensibility
            {
                public const string ProjectManager = "http://vendor.example/workbench/shell/projectmanager";
                public const string Resources = "http://vendor.example/workbench/resources/application";
                public const string Help = "http://vendor.example/workbench/shell/help";
                public const string Views = "http://vendor.example/workbench/shell/views";
                public const string SupportingTools = "http://vendor.example/workbench/shell/tools";
                public const string ToolBar = "http://zallanex-electric.com/workbench/shell/toolbar";
            }
        }
    }
}
