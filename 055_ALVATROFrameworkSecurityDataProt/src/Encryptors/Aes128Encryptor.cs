using System.Security.Cryptography;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Security.DataProtection;
using ALVATRO.ToolPattern.Unity;

namespace ALVATRO.Framework.Security.DataProtection.Encryptors
{    
    /// <summary>
    /// Implements <see cref="IEncryptor"/> with Aes symmetric encryption
    /// </summary>
    /// <remarks>
    /// This encryptor is registered as singleton.
    /// </remarks>
    public class Aes128Encryptor : SymmetricEncryptor<AesManaged>
    {        
        /// <summary>
        /// Gets the key size.
        /// </summary>
        /// <value>The key size.</value>
        public override int KeySize
        {
            // Fixed at 128 bits, so key derivation takes 128 / 8 = 16 bytes. Changing this makes
            // earlier ciphertext undecryptable.
            get { return 128; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Aes128Encryptor"/> class.
        /// </summary>
        public Aes128Encryptor(ISymmetricEncryptorConfiguration configuration)
            : base(configuration)
        { }      
    }
}
