/*
 * Base data model holding an optional file hash and a version, both written as XML attributes; the
 * version starts at DefaulVersion, 1.0.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model
{
    public class DataModelBase : IDataModel
    {
        public static readonly System.Version DefaulVersion = new System.Version("1.0");

        private System.Version _version = DefaulVersion;

        /// <summary>
        /// DefaultValue(null) lets XmlSerializer omit the attribute while FileHash is null.
        /// </summary>
        [DefaultValue(null)]
        [XmlAttribute]
        public string FileHash { get; set; }

        [XmlAttribute]
        public string Version
        {
            get { return _version.ToString(); }
            set
            {
                // Null, empty or blank input keeps the current version. Otherwise System.Version
                // parses it, so "2.3" reads back as "2.3", while malformed text throws.
                if (!string.IsNullOrWhiteSpace(value)) _version = new System.Version(value);
            }
        }
    }
}
