using System.ComponentModel;
using System.Configuration;
using System.Text;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.Framework.Security.DataProtection.Configuration
{    
    /// <summary>
    /// Represents the configuration of a symmetric Encryptor
    /// </summary>
    public class SymmetricEncryptorConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets the size of the key.
        /// </summary>
        /// <value>The size of the key.</value>
        [ConfigurationProperty("keySize")]
        public int KeySize
        {
            get { return (int) base["keySize"]; }
            set { base["keySize"] = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        [ConfigurationProperty("password")]
        public string Password
        {
            // Password and salt are optional here. The encryptor rejects a null or empty value on
            // every Encrypt and Decrypt call, so a missing attribute shows up only at first use.
            get { return (string)base["password"]; }
            set { base["password"] = value; }
        }

        /// <summary>
        /// Gets or sets the salt.
        /// </summary>
        /// <value>The salt.</value>
        [ConfigurationProperty("salt")]
        public string Salt
        {
            get { return (string)base["salt"]; }
            set { base["salt"] = value; }
        }

        /// <summary>
        /// Gets or sets the encoding converter.
        /// </summary>
        /// <value>The encoding converter.</value>
        [TypeConverter(typeof(EncodingConverter))]
        [ConfigurationProperty("encodingConverter", IsRequired= true)]
        public Encoding EncodingConverter
        {
            // The attribute text passes through EncodingConverter. It holds an assembly-qualified
            // Encoding type name, and this getter returns an instance of that type.
            get { return (Encoding) base["encodingConverter"]; }
            set { base["encodingConverter"] = value; }
        }
    }
}
