/*
 * Holds the configured content provider entries for XML serialization; through XmlInclude on the
 * entry type, the list can also carry LoggingProviderConfiguration entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    /// <summary>
    /// Serializable list of the configured data content providers.
    /// </summary>
    [System.Serializable]
    [XmlInclude(typeof(ContentProviderConfiguration))]
    public class ContentServiceSettings : IContentServiceSettings
    {
        #region Properties

        public List<ContentProviderConfiguration> Providers { get; set; }

        #endregion

        #region Constructor

        public ContentServiceSettings()
        {
            // Starts with an empty list, so Providers is not null after construction, even when no
            // provider is configured.
            Providers = new List<ContentProviderConfiguration>();
        }

        #endregion
    }
}
