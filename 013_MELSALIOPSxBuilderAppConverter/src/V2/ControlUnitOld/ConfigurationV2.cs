/*
 * Root of a V2 configuration file. XmlSerializer maps it to a Configuration element in no
 * namespace, with FileHash and Version as attributes and the bus data under a child Global
 * element.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    using System.Xml.Serialization;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Configuration", Namespace = "", IsNullable = false)]
    public class ConfigurationV2 : IDataModel
    {
        private string fileHashField;
        private string versionField;
        private Global globalField;

        [XmlAttribute()]
        public string FileHash
        {
            get => fileHashField;
            set => fileHashField = value;
        }

        [XmlAttribute()]
        public string Version
        {
            get => versionField;
            set => versionField = value;
        }

        /// <summary>
        /// Stays null if the file has no Global element, which makes the V2-to-V3 converter fail
        /// and return null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Global", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Global GlobalNode
        {
            get => globalField;
            set => globalField = value;
        }
    }
}
