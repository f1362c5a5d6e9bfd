using System.Xml;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Model
{
    public partial class ProjectInformationModel
    {
        /// <summary>
        /// Load the model from an XML information file (the form Save writes).
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>true if loaded, otherwise false</returns>
        public bool Load(string fileName)
        {
            try
            {
                XmlSerializer Xmlserializer = new XmlSerializer(typeof(ConfigurationBuilder.DataModel.Settings));
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    mDataModel = (ConfigurationBuilder.DataModel.Settings)Xmlserializer.Deserialize(reader);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
