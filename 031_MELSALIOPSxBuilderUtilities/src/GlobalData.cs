using System;
using System.Collections.Generic;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.Utilities
{
    /// <summary>
    /// Process-wide key/value store behind a singleton; keys are case-insensitive because every
    /// access lower-cases them.
    /// </summary>
    public class GlobalData
    {
        #region String Resources

        /// <summary>
        /// These must keep the "MM.mm" form or CompareTools rejects them.
        /// </summary>
        public const string SIZER_CURRENT_VERSION = "03.00";
        public const string SIZER_VERSION_3 = "03.00";
        public const string SIZER_VERSION_2 = "02.00";

        public const string DEFAULT_UI = "DEFAULT";
        public const string NO_UI = "NO_UI";
        public const string CREATION_UI = "CREATION";
        public const string CREATION_TRANSITION_TO_EDITION_UI = "CREATION_TRANSITION_TO_EDITION";
        //Be careful if you change const string value, you must change their definitions in resource file
        public const string IMPORTING_TRANSITION_UI = "IMPORTING_TRANSITION_UI";
        //Be careful if you change const string value, you must change their definitions in resource file
        public const string IMPORTING_ANY_TRANSITION_UI = "IMPORTING_ANY_TRANSITION_UI";
        public const string EDITION_UI = "EDITION";
        public const string EDITION_TRANSITION_TO_STATUS_UI = "EDITION_TRANSITION_TO_STATUS_UI";
        public const string ANALYZE_STATUS_UI = "ANALYZE_STATUS_UI";

        public const string AREA_TYPE_LOCAL = "Local";
        public const string AREA_TYPE_REMOTE = "Remote";
        public const string AREA_TYPE_DISTRIBUTED = "Distributed";

        public const string RACK_TYPE_LOCAL = "Local";
        public const string RACK_TYPE_REMOTE = "Remote";
        public const string RACK_TYPE_EXTENDED = "Extended";

        public const int STATUS_OK = 1;
        public const int STATUS_FALSE = 0;
        public const int STATUS_ERROR = -1;

        public const string REFERENCE_ADD_T = "T"; // extension for power supply reference with Terminal block
        public const string REFERENCE_POWERSUPPLY_3540 = "BMXCPS3540";
        public const string REFERENCE_DISCRETE_DDI1604 = "BMXDDI1604";
        public const string REFERENCE_DISCRETE_DRA0804 = "BMXDRA0804";
        public const string REFERENCE_PREMIUM = "TSX";

		public const string REFERENCE_COMM_WIFI_MODULE = "PMX NOW 0300";

        #endregion

        #region Events

        public event DataChangedEventHandler OnGlobalDataChanged;
        
        #endregion

        #region Constructors
        private GlobalData()
        {
            // Defaults are seeded before anyone can subscribe, so no change event fires for them.
            Add("ProjectName", "DefaultProject");
            Add("CanCloseSizer", true);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Singleton to get only one instance
        /// </summary>
        /// <returns>The single instance</returns>
        public static GlobalData GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new GlobalData();               
            }

            return _Instance;
        }

        /// <summary>
        /// Maps event-manager keys to display names; unlike _Resources, these keys are
        /// case-sensitive.
        /// </summary>
        public readonly Dictionary<string, string> EventManagerTranslatedName = new Dictionary<string, string>()
        {
            { "PROJECT_SETTINGS", "Project information" },
            { "AUTO_CONFIGURATION", "Auto configuration" },
            { "CONFIGURATION_EDITOR", "Configuration editor" },
            { "EXPERT_MODE", "Expert Mode" },
            { "ACCESSORIES", "Accessories" },
            { "BOM", "Bill of material" },
            { "REPORT", "Report" }
        };

        /// <summary>
        /// Get a specific global data, an exception is thrown if data is not present
        /// </summary>
        public object Get(string name)
        {
            // "ProjectName" and "projectname" reach the same entry; a null name throws before the
            // lookup.
            if (_Resources.ContainsKey(name.ToLowerInvariant()))
                return _Resources[name.ToLowerInvariant()];
            else
            {
                //throw an exception if a data is not present
                log.Error("Unhandled global data: " + name);
                // The argument order is message and then paramName, so the missing key is reported
                // as the parameter name.
                throw new ArgumentException("Unhandled global data", name);
            }
        }

        /// <summary>
        /// Add a new global data, or replace it if data still exists
        /// </summary>
        public void Add(string name, object value)
        {
            // Replaces any existing value silently; the event receives the name as passed, not
            // lower-cased.
            _Resources[name.ToLowerInvariant()] = value;

            if (OnGlobalDataChanged != null)
                OnGlobalDataChanged(this, name);
        }

        /// <summary>
        /// Remove a global data, nothing happens if data is not present
        /// </summary>
        public void Remove(string name)
        {
            // Unlike Add, removal raises no change event.
            _Resources.Remove(name.ToLowerInvariant());
        }

        #endregion

        #region Private attributes

        /// <summary>
        /// Static, so every instance shares the data; the private constructor seeds defaults on the
        /// first GetInstance.
        /// </summary>
        private static Dictionary<string, object> _Resources = new Dictionary<string, object>();
        private static GlobalData _Instance = null;
        private static readonly ILogger log = ApplicationContext.Logger;

        #endregion
    }
}
