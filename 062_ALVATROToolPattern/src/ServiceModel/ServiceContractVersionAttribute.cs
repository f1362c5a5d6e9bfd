using System;

namespace ALVATRO.ToolPattern.ServiceModel
{
    /// <summary>
    /// Attribute to specify the ServiceContract version
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class ServiceContractVersionAttribute : Attribute
    {

        /// <summary>
        /// Default version : 1.0.0.0
        /// </summary>
        public const string DefaultVersion = "1.0.0.0";

        /// <summary>
        /// Default version Escaped : 1_0_0_0
        /// </summary>
        public const string DefaultVersionEscaped = "1_0_0_0";
        /// <summary>
        /// Kept as raw text. It is not parsed here, so any string, including null, is accepted.
        /// </summary>
        private readonly string version;

        /// <summary>
        /// Gets the service contract version
        /// </summary>
        public string Version { get => version; }

        /// <summary>
        /// Initializes a new instance of the ALVATRO.ToolPattern.ServiceModel.ServiceContractVersionAttribute class with a service contract version
        /// </summary>
        /// <param name="version">Service contract version</param>   
        public ServiceContractVersionAttribute(string version)
        {
            // No validation is done. Malformed values only surface when
            // ServiceContractVersion.EscapeVersion logs them and returns the default.
            this.version = version;
        }
       
    }
}
