/*
 * Root ControlUnit element of a configuration file, mapped by XmlSerializer with no namespace and
 * carrying only the FileHash and Version attributes.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
    #region

    using System;
    using System.Xml.Serialization;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

    #endregion

    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "ControlUnit", Namespace = "", IsNullable = false)]
    [Serializable]
    public class Configuration : IDataModel {
        #region Properties
        [XmlAttribute]
        public string FileHash { get; set; }

        [XmlAttribute]
        public String Version { get; set; }


        #endregion
    }
}
