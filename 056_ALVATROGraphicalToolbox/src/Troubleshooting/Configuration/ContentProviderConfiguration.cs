using System.Xml.Serialization;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    /// <summary>
    /// Serializable configuration of one data content provider of the troubleshooting report.
    /// </summary>
    [System.Serializable]
    [XmlInclude(typeof(LoggingProviderConfiguration))]
    public class ContentProviderConfiguration : IContentProviderConfiguration
    {
        #region Properties

        public string Name { get; set; }

        #endregion
    }
}
