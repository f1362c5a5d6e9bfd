/*
 * Writes a control unit configuration to an indented XML file and reads one back as
 * ControlUnitConfigurationModel.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Helper
{
    public class ControlUnitConfigurationSerializer
    {
        public void Serialize(IControlUnitConfiguration controlUnit, string filePath)
        {
            // The serializer is built for the concrete model type, so the configuration passed in
            // must be a ControlUnitConfigurationModel.
            var serializer = new XmlSerializer(typeof(ControlUnitConfigurationModel));
            using (var writer = XmlWriter.Create(filePath, new XmlWriterSettings() { Indent = true }))
            {
                serializer.Serialize(writer, controlUnit);
            }
        }

        public ControlUnitConfigurationModel Deserialize(string filePath)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(ControlUnitConfigurationModel));
                ControlUnitConfigurationModel controlUnit = null;
                using (var reader = XmlReader.Create(filePath))
                {
                    controlUnit = (ControlUnitConfigurationModel)serializer.Deserialize(reader);
                }
                return controlUnit;
            }
            catch { }
            return null;
        }
    }
}
