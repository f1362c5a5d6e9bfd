using System;
using System.Configuration;

using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Security.DataProtection;

namespace ALVATRO.Workbench {
    
    /// <summary>
    /// Represents the application settings.
    /// </summary>
    public class AppSettings : PropertyChangedBase {

        /// <summary>
        /// Gets the application settings.
        /// </summary>
        public static AppSettings Current => current;

        /// <summary>
        /// Gets the tool suite application settings.
        /// </summary>
        public ApplicationSettings Application => application;

        /// <summary>
        /// Gets the splash window settings.
        /// </summary>
        public SplashSettings Splash => splash;

        /// <summary>
        /// Gets the workbench settings.
        /// </summary>
        public WorkbenchSettings Workbench => workbench;

        /// <summary>
        /// Built once on first use of the type, so all settings are read once and configuration
        /// changes after that are not picked up.
        /// </summary>
        private static readonly AppSettings current = new AppSettings();

        private readonly ApplicationSettings application = new ApplicationSettings();
        private readonly SplashSettings splash = new SplashSettings();
        private readonly WorkbenchSettings workbench = new WorkbenchSettings();

        private AppSettings() {
        }

        /// <summary>
        /// Null, empty or unparsable text falls back to the given default instead of throwing.
        /// </summary>
        private static bool ToBool(string value, bool alternative) {
            if (string.IsNullOrEmpty(value)) {
                return alternative;
            }
            if (bool.TryParse(value, out bool result)) {
                return result;
            }
            return alternative;
        }

        /// <summary>
        /// Null, empty or unparsable text falls back to the given default, so a value like "12px"
        /// becomes the default.
        /// </summary>
        private static int ToInt(string value, int alternative) {
            if (string.IsNullOrEmpty(value)) {
                return alternative;
            }
            if (int.TryParse(value, out int result)) {
                return result;
            }
            return alternative;
        }

        /// <summary>
        /// Represents the tool suite application settings.
        /// </summary>
        public class ApplicationSettings : PropertyChangedBase {

            /// <summary>
            /// Gets the application name used to name the workbench.
            /// </summary>
            public string Name => name;

            /// <summary>
            /// Gets the application version shown in the workbench.
            /// </summary>
            public string Version => version;

            /// <summary>
            /// Gets the application manufacturer name used in the copyright.
            /// </summary>
            public string Manufacturer => manufacturer;

            /// <summary>
            /// Gets the application support contact E-Mail.
            /// </summary>
            public string Contact => contact;

            private const string NameSetting = "ApplicationName";
            private const string VersionSetting = "ApplicationVersion";
            private const string ManufacturerSetting = "ApplicationManufacturer";
            private const string ContactSetting = "ApplicationContact";

            /// <summary>
            /// String settings stay null when the key is missing from the configuration file.
            /// </summary>
            private readonly string name = ConfigurationManager.AppSettings[NameSetting];
            private readonly string version = ConfigurationManager.AppSettings[VersionSetting];
            private readonly string manufacturer = ConfigurationManager.AppSettings[ManufacturerSetting];
            private readonly string contact = ConfigurationManager.AppSettings[ContactSetting];

            internal ApplicationSettings() {
            }
        }

        /// <summary>
        /// Represents the splash window settings.
        /// </summary>
        public class SplashSettings : PropertyChangedBase {

            /// <summary>
            /// Gets the title. This option can be modified on demand.
            /// </summary>
            public string Title => title;

            /// <summary>
            /// Gets the subtitle. This option can be modified on demand.
            /// </summary>
            public string Subtitle => subtitle;

            /// <summary>
            /// Gets the description. This option can be modified on demand.
            /// </summary>
            public string Description => description;

            /// <summary>
            /// Gets the copyright year. This option can be modified on demand.
            /// </summary>
            public int CopyrightYear => copyrightYear;

            /// <summary>
            /// Gets the brand identity. This option cannot be modified on demand.
            /// </summary>
            public bool BrandIdentity => brandIdentity;

            /// <summary>
            /// Gets the EcoStruxure. This option cannot be modified on demand.
            /// </summary>
            public bool EcoStruxure => ecoStruxure;

            /// <summary>
            /// Gets the logo. This option can be modified on demand.
            /// </summary>
            public string Logo => logo;

            /// <summary>
            /// Gets the background. This option can be modified on demand.
            /// </summary>
            public string Background => background;

            /// <summary>
            /// Gets the indeterminate progress bar. This option can be modified on demand.
            /// </summary>
            public bool Indeterminate => indeterminate;

            private const string TitleSetting = "SplashTitle";
            private const string SubtitleSetting = "SplashSubtitle";
            private const string DescriptionSetting = "SplashDescription";
            private const string CopyrightYearSetting = "SplashCopyrightYear";
            private const string BrandIdentitySetting = "SplashBrandIdentity";
            private const string EcoStruxureSetting = "SplashEcoStruxure";
            private const string LogoSetting = "SplashLogo";
            private const string BackgroundSetting = "SplashBackground";
            private const string IndeterminateSetting = "SplashIndeterminate";

            private readonly string title = ConfigurationManager.AppSettings[TitleSetting];
            private readonly string subtitle = ConfigurationManager.AppSettings[SubtitleSetting];
            private readonly string description = ConfigurationManager.AppSettings[DescriptionSetting];
            /// <summary>
            /// A missing or invalid year gives 0.
            /// </summary>
            private int copyrightYear = ToInt(ConfigurationManager.AppSettings[CopyrightYearSetting], 0); 
            private bool brandIdentity = ToBool(ConfigurationManager.AppSettings[BrandIdentitySetting], false); 
            private bool ecoStruxure = ToBool(ConfigurationManager.AppSettings[EcoStruxureSetting], false);
            private readonly string logo = ConfigurationManager.AppSettings[LogoSetting];
            private readonly string background = ConfigurationManager.AppSettings[BackgroundSetting];
            private bool indeterminate = ToBool(ConfigurationManager.AppSettings[IndeterminateSetting], false);

            internal SplashSettings() {
            }
        }

        /// <summary>
        /// Represents the workbench settings.
        /// </summary>
        public class WorkbenchSettings : PropertyChangedBase {

            /// <summary>
            /// Gets the one tool policy.
            /// </summary>
            public bool OneTool => oneTool;

            /// <summary>
            /// Gets the default window width.
            /// </summary>
            public int DefaultWidth => defaultWidth;

            /// <summary>
            /// Gets the default window height.
            /// </summary>
            public int DefaultHeight => defaultHeight;

            /// <summary>
            /// Gets the minimum window width.
            /// </summary>
            public int MinWidth => minWidth;

            /// <summary>
            /// Gets the minimum window height.
            /// </summary>
            public int MinHeight => minHeight;

            /// <summary>
            /// Gets the tool menu width.
            /// </summary>
            public int ToolMenuWidth => toolMenuWidth;

            /// <summary>
            /// Gets the single instance policy.
            /// </summary>
            public bool SingleInstance => singleInstance;

            /// <summary>
            /// Gets the login policy. This option is available for internal restricted tools only.
            /// </summary>
            public bool Login => login;

            /// <summary>
            /// Gets the tool suite icon path.
            /// </summary>
            public string ToolSuiteIcon => toolSuiteIcon;

            /// <summary>
            /// Gets the second identifier icon path.
            /// </summary>
            public string ToolSuiteIcon2 => toolSuiteIcon2;

            /// <summary>
            /// Gets the larger tool suite icon path used for application window.
            /// </summary>
            public string ToolSuiteWindowIcon => toolSuiteWindowIcon;

            private const string OneToolSetting = "Workbench.OneTool";
            private const string DefaultWidthSetting = "Workbench.DefaultWidth";
            private const string DefaultHeightSetting = "Workbench.DefaultHeight";
            private const string MinWidthSetting = "Workbench.MinWidth";
            private const string MinHeightSetting = "Workbench.MinHeight";
            private const string ToolMenuWidthSetting = "Workbench.ToolMenuWidth";
            private const string SingleInstanceSetting = "Workbench.SingleInstance";
            private const string LoginSetting = "Workbench.Login";

            private const string ToolSuiteIconSetting = "ToolSuiteIcon";
            private const string ToolSuiteIcon2Setting = "ToolSuiteIcon2";
            private const string ToolSuiteWindowIconSetting = "ToolSuiteWindowIcon";

            private bool oneTool = ToBool(ConfigurationManager.AppSettings[OneToolSetting], false);
            /// <summary>
            /// Configured sizes are clamped from below: a width of 800 becomes 1024, while a
            /// missing value gives 1280.
            /// </summary>
            private int defaultWidth = Math.Max(ToInt(ConfigurationManager.AppSettings[DefaultWidthSetting], 1280), 1024);
            /// <summary>
            /// Likewise a height below 768 is raised to 768; a missing value gives 800.
            /// </summary>
            private int defaultHeight = Math.Max(ToInt(ConfigurationManager.AppSettings[DefaultHeightSetting], 800), 768);
            /// <summary>
            /// Unlike the default size, the minimum sizes are not clamped, so a configured value
            /// below the default size floor is used as is.
            /// </summary>
            private int minWidth = ToInt(ConfigurationManager.AppSettings[MinWidthSetting], 1024);
            private int minHeight = ToInt(ConfigurationManager.AppSettings[MinHeightSetting], 768);
            private int toolMenuWidth = ToInt(ConfigurationManager.AppSettings[ToolMenuWidthSetting], 142);
            private bool singleInstance = ToBool(ConfigurationManager.AppSettings[SingleInstanceSetting], false);
            /// <summary>
            /// Login defaults to required; only a valid token can turn it off.
            /// </summary>
            private bool login = ToLogin(ConfigurationManager.AppSettings[LoginSetting]);

            private readonly string toolSuiteIcon = ConfigurationManager.AppSettings[ToolSuiteIconSetting];
            private readonly string toolSuiteIcon2 = ConfigurationManager.AppSettings[ToolSuiteIcon2Setting];
            private readonly string toolSuiteWindowIcon = ConfigurationManager.AppSettings[ToolSuiteWindowIconSetting];

            internal WorkbenchSettings() {
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Requirement")]
            private static bool ToLogin(string token) {
                if (string.IsNullOrEmpty(token)) {
                    return true;
                }
                try {
                    string guid = EncryptionHelper.Decrypt(token);
                    object[] attributes = typeof(WorkbenchSettings).Assembly.GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), false);
                    // An assembly without a GuidAttribute can never match, so login stays
                    // required.
                    if (attributes.Length > 0) {
                        return ((System.Runtime.InteropServices.GuidAttribute) attributes[0]).Value != guid;
                    }
                }
                catch {
                    // ignore dirty crypto token
                }
                return true;
            }
        }
    }
}
