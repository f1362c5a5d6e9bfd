/*
 * Keeps a control unit's name and folder, which are written as XML attributes of a ControlUnit
 * element, and derives the paths of its configuration files from them. The file paths and the
 * linked control unit are excluded from serialization. Each path is rebuilt on every read from the
 * environment's project folder, or from its temporary project folder, plus Directory and a fixed
 * file name from Constants.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    [XmlType("ControlUnit")]
    public class ControlUnitFileInfoDataModel : DataModelBase, IControlUnitFileInfo
    {
        /// <summary>
        /// Captured once when the type is first used, so if ApplicationContext.Environment is later
        /// replaced by another object, the path properties keep using the first one.
        /// </summary>
        private static IEnvironment __env = ApplicationContext.Environment;

        #region Constructor

        public ControlUnitFileInfoDataModel()
        {

        }

        #endregion

        #region Properties

        [System.Xml.Serialization.XmlAttribute]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string Directory { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public string TemporaryDirectory { get; set; }

        [XmlIgnore]
        public string AutoConfigurationFile
        {
            get
            {
                // Directory must be set before reading, because Path.Combine throws on a null
                // part. A rooted Directory makes Path.Combine drop the project folder.
                return Path.Combine(__env.ProjectFolder, Directory, Constants.AutoConfiguration_XAC_FILE);
            }
        }

        [XmlIgnore]
        public string RawGeneratedFile
        {
            get
            {
                return Path.Combine(__env.ProjectFolder, Directory, Constants.GENERATED_XAF_FILE_NAME);
            }
        }

        [XmlIgnore]
        public string AccessoryEditionFile
        {
            get
            {
                return Path.Combine(__env.ProjectFolder, Directory, Constants.EDITED_XAF_FILE_NAME);
            }
        }

        [XmlIgnore]
        public string UnityEditionFile
        {
            get
            {
                return Path.Combine(__env.ProjectFolder, Directory, Constants.UNITY_PRO_OUTPUT_XAF);
            }
        }

        [XmlIgnore]
        public string TmpUnityEditionFile
        {
            get
            {
                // Uses the same folder and file name as UnityEditionFile, but under the temporary
                // project folder.
                return Path.Combine(__env.TmpProjectFolder, Directory, Constants.UNITY_PRO_OUTPUT_XAF);
            }
        }

        [XmlIgnore]
        public IControlUnit ControlUnit { get; set; }

        #endregion
    }
}
