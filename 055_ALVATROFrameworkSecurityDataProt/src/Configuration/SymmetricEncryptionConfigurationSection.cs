using System.Configuration;
using ALVATRO.ToolPattern;

namespace ALVATRO.Framework.Security.DataProtection.Configuration
{    
    /// <summary>
    /// Represnts the configuration section of <see cref="IEncryptor"/>
    /// </summary>
    public class SymmetricEncryptionConfigurationSection : ConfigurationSection
    { 
        /// <summary>
        /// The attribute and the indexer share this key; if they differ, the element is never read.
        /// </summary>
        private const string EncryptorProperty = "encryptor";

        /// <summary>
        /// Gets/Sets the configuration of the symmetric encryptor
        /// </summary>
        [ConfigurationProperty(EncryptorProperty, IsRequired=true)]
        public SymmetricEncryptorConfigurationElement Encryptor
        {
            // IsRequired means the configuration system fails to load a section that has no
            // encryptor element.
            get { return (SymmetricEncryptorConfigurationElement) base[EncryptorProperty]; }
            set { base[EncryptorProperty] = value; }
        }  
    }
}
