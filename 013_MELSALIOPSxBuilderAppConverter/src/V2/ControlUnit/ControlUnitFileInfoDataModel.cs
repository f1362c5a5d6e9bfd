using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using System.IO;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    /// <summary>
    /// Only Name and Directory go into the XML; the temporary folder, control unit and every path
    /// are ignored and must be set or rebuilt after loading.
    /// </summary>
    [XmlType("ControlUnit")]
    public class ControlUnitFileInfoDataModel : DataModelBase, IControlUnitFileInfo
    {
        #region private attributes

        /// <summary>
        /// Read once when the type is first used, so every instance shares the environment that
        /// ApplicationContext held at that moment.
        /// </summary>
        private static IEnvironment __env = ApplicationContext.Environment;

        private string m_Name;
        private string m_Directory;
        private string m_TemporaryDirectory;
        /// <summary>
        /// Not serialized, so it is null after loading until a caller assigns it.
        /// </summary>
        private IControlUnit m_ControlUnit;

        #endregion


        #region public attributes

        /// <summary>
        /// Name of the control unit
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Directory containing control unit related files
        /// </summary>
        [XmlAttribute]
        public string Directory
        {
            get { return m_Directory; }
            set { m_Directory = value; }
        }

        /// <summary>
        /// Temporary directory containing all control unit generated files used to check if we need to reverse the generations
        /// <example>
        /// User changes a device then  modify a symbol, we check if the symbol doesn't exist anymore
        /// to delete or update the symbol in the original xaf file
        /// </example>
        /// </summary>
        [XmlIgnore]
        public string TemporaryDirectory
        {
            get { return m_TemporaryDirectory; }
            set { m_TemporaryDirectory = value; }
        }

        /// <summary>
        /// Path of the autoconfiguration file
        /// </summary>
        [XmlIgnore]
        public string AutoConfigurationFile
        {
            get
            {
                // Built on every read from the current project folder, so it follows a change of
                // that folder; a null Directory or ProjectFolder makes Path.Combine throw, and a
                // rooted Directory replaces ProjectFolder.
                return Path.Combine(__env.ProjectFolder,Directory, Constants.AutoConfiguration_XAC_FILE);
            }
        }

        /// <summary>
        /// Path of the control unit generated file (output file of this program)
        /// </summary>
        [XmlIgnore]
        public string RawGeneratedFile
        {
            get
            {
                // Each derived path is Directory under the project folder plus a fixed constant
                // file name, so only Directory needs to be saved.
                return Path.Combine(__env.ProjectFolder,Directory, Constants.GENERATED_XAF_FILE_NAME);
            }
        }


        /// <summary>
        /// Path of the edited accessory file (if the user had to modify the accessory file)
        /// </summary>
        [XmlIgnore]
        public string AccessoryEditionFile
        {
            get
            {
                return Path.Combine(__env.ProjectFolder,Directory, Constants.EDITED_XAF_FILE_NAME);
            }
        }

        /// <summary>
        /// Path of the control unit unity project file (direcly used by Unity pro)
        /// </summary>
        [XmlIgnore]
        public string UnityEditionFile
        {
            get
            {
                return Path.Combine(__env.ProjectFolder,Directory, Constants.UNITY_PRO_OUTPUT_XAF);
            }
        }

        /// <summary>
        /// Temporary path of the non modified control unit unity project file (directly used by Unity pro)
        /// </summary>
        [XmlIgnore]
        public string TmpUnityEditionFile
        {
            get
            {
                // Same relative Directory and file name as UnityEditionFile, but rooted at the
                // temporary project folder, so the two copies can be compared side by side.
                return Path.Combine(__env.TmpProjectFolder,Directory, Constants.UNITY_PRO_OUTPUT_XAF);
            }
        }



        /// <summary>
        /// Control unit object
        /// </summary>
        [XmlIgnore]
        public IControlUnit ControlUnit
        {
            get { return m_ControlUnit; }
            set { m_ControlUnit = value; }
        }


        #endregion
    }
}
