namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// File paths for one control unit. Only Name, Directory and TemporaryDirectory are settable,
    /// so the read-only file names are expected to follow from them.
    /// </summary>
    public interface IControlUnitFileInfo
    {
        /// <summary>
        /// Name of the control unit
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Directory of the .xaf in the project folder
        /// </summary>
        string Directory { get; set; }

        /// <summary>
        /// Temporary Directory of the control unit in the plant
        /// </summary>
        string TemporaryDirectory { get; set; }

        /// <summary>
        /// Full file name (directory+name) of the auto configuration file
        /// </summary>
        string AutoConfigurationFile { get; }

        /// <summary>
        /// Full file name (directory+name) of the raw generated xaf
        /// </summary>
        string RawGeneratedFile { get; }

        /// <summary>
        /// The Xaf file that will be modified by the accessory module (later scheme)
        /// </summary>
        string AccessoryEditionFile { get; }

        /// <summary>
        /// File ready to be opened into Unity Pro Software
        /// </summary>
        string UnityEditionFile { get; }

        /// <summary>
        /// Generaion File
        /// </summary>
        string TmpUnityEditionFile { get; }
        /// <summary>
        /// Control unit
        /// </summary>
        IControlUnit ControlUnit { get; set; }
    }
}
