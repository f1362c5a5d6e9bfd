using ALVATRO.Framework.Security.DataProtection.Configuration;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Security.DataProtection;

namespace ALVATRO.Framework.Security.DataProtection
{
    /// <summary>
    /// Represents the configuration of <see cref="IEncryptor"/>
    /// </summary>
    public interface ISymmetricEncryptorConfiguration
    {
        /// <summary>
        /// Gets the encryptor configuration.
        /// </summary>
        /// <value>The encryptor.</value>
        SymmetricEncryptionConfigurationSection EncryptorConfiguration { get; }
    }
}
