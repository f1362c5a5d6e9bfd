/*
 * Represents a control unit entry for an XML file, written as a ControlUnit element whose only
 * serialized value is the Name attribute. The legacy and automatic configurations stay with the
 * object in memory, but XmlSerializer skips them.
 */
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    [XmlType( "ControlUnit" )]
    public class ControlUnitFileInfoDataModel : IControlUnitFileInfo {
        private string _name;
        private ILegacyConfiguration _generatedConfiguration;
        private IControlUnitConfiguration _automaticConfiguration;

        #region IControlUnitFileInfo implementation

        [XmlAttribute]
        public string Name {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// The internal setters mean only code in this assembly attaches configurations. After
        /// deserialization both configurations stay null until that code sets them, because there
        /// is no constructor and XmlSerializer ignores them.
        /// </summary>
        [XmlIgnore]
        public ILegacyConfiguration GeneratedConfiguration {
            get { return this._generatedConfiguration; }
            internal set { this._generatedConfiguration = value; }
        }

        [XmlIgnore]
        public IControlUnitConfiguration AutomaticConfiguration {
            get { return this._automaticConfiguration; }
            internal set { this._automaticConfiguration = value; }
        }

        #endregion
    }
}
