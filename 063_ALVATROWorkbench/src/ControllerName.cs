using System;

namespace ALVATRO.Workbench {

    /// <summary>
    /// Represents the data transfer controller names.
    /// </summary>
    public static class ControllerName {

        /// <summary>
        /// The shell controller name.
        /// </summary>
        public static string Shell = Guid.NewGuid().ToString();
    }
}
