/*
 * Holds user options persisted with XmlSerializer: default price and discount file paths, a flag,
 * the accessory profile, and file hash and version attributes. The profile object itself is not
 * serialized. Only its name is written, through a companion string property.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Profile;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Options
{
    [XmlRoot]
    [System.Serializable]
    public class Options : IOptions, IDataModel
    {
        public Options()
        {
            // Gives AccessoryProfile a default object, so AccessoryProfileSerialized has a name to
            // write right after construction.
            AccessoryProfile = new Profile.Profile();
        }

        private string pricesDefaultFilePath;

        public string PricesDefaultFilePath
        {
            get { return this.pricesDefaultFilePath; }
            set { this.pricesDefaultFilePath = value; }
        }

        private string discountsDefaultFilePath;

        public string DiscountsDefaultFilePath
        {
            get { return this.discountsDefaultFilePath; }
            set { this.discountsDefaultFilePath = value; }
        }

        private bool isUnityUsed;

        public bool IsUnityUsed
        {
            get { return this.isUnityUsed; }
            set { this.isUnityUsed = value; }
        }

        [XmlElement("AccessoryProfile")]
        public string AccessoryProfileSerialized
        {
            get { return AccessoryProfile != null ? AccessoryProfile.Name : null; }
            // Assigned values are discarded, so reading an options file does not set
            // AccessoryProfile and the constructor's default profile stays. XmlSerializer only
            // writes public properties that have a setter.
            set { }
        }

        [XmlIgnore]
        public IProfile AccessoryProfile { get; set; }

        private string fileHash;
        /// <summary>
        /// Written as an attribute of the root element, as is Version.
        /// </summary>
        [XmlAttribute]
        public string FileHash
        {
            get
            {
                return this.fileHash;
            }
            set
            {
                this.fileHash = value;
            }
        }

        private string version;
        [XmlAttribute]
        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }
    }
}
