using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.Framework.Security.DataProtection.Configuration
{
    /// <summary>
    /// Represnts the configuration of <see cref="IEncryptor"/>
    /// </summary>
    public class SymmetricEncryptorConfiguration : ConfigurationBase<SymmetricEncryptionConfigurationSection>, ISymmetricEncryptorConfiguration
    {
        /// <summary>
        /// Gets the encryptor configuration.
        /// </summary>
        /// <value>The encryptor configuration.</value>
        public SymmetricEncryptionConfigurationSection EncryptorConfiguration
        {
            // This is the section that the base class loads through the accessor under the name
            // "symmetricEncryption". Encryptors read it once, in their constructor.
            get { return Section; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SymmetricEncryptorConfiguration" /> class.
        /// </summary>
        /// <param name="configurationAccessor">The configuration accessor.</param>
        public SymmetricEncryptorConfiguration(IConfigurationAccessor configurationAccessor)
            : base(configurationAccessor, "symmetricEncryption", true) { }
    }
}
