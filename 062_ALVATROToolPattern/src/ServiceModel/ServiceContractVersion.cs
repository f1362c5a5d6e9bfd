using System;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.ToolPattern.ServiceModel
{
    /// <summary>
    /// Version handling at ServiceContract level
    /// </summary>
    public static class ServiceContractVersion
    {

        /// <summary>
        /// Four parts joined by underscores, in the order Major, Minor, Build, Revision.
        /// </summary>
        private const string EscapeFormat = "{0}_{1}_{2}_{3}";

        /// <summary>
        /// Escapes a version identifier
        /// </summary>
        /// <param name="version">The non escaped version</param>
        /// <returns>The escaped version</returns>
        public static string EscapeVersion(string version)
        {
            Version parsedVersion = null;
            // Null, empty or malformed text fails the parse and falls through to the default
            // version.
            if (Version.TryParse(version, out parsedVersion))
            {
                // Parts that are absent from the input are -1 in Version. For example, "1.2"
                // escapes to "1_2_-1_-1", not "1_2_0_0".
                return String.Format(EscapeFormat, parsedVersion.Major.ToString(), parsedVersion.Minor.ToString(), parsedVersion.Build.ToString(), parsedVersion.Revision.ToString());
            }

            // An unparseable version is logged rather than thrown, so callers always get a usable
            // string.
            Logger.Error((uint)LogCategory.ServiceModel, Messages.ServiceContractVersionError, "", null);

            // Falls back to "1_0_0_0", the escaped form of DefaultVersion.
            return ServiceContractVersionAttribute.DefaultVersionEscaped;
        }
    }
}
