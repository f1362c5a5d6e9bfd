using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Security.DataProtection;

namespace ALVATRO.Framework.Security.DataProtection
{
    /// <summary>
    /// Implements the methods of <see cref="IEncryptionService"/>
    /// </summary>
    public class EncryptionService : IEncryptionService
    {
        private IEncryptor Encryptor { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptionService" /> class.
        /// </summary>
        /// <param name="encryptor">The encryptor.</param>
        public EncryptionService(IEncryptor encryptor)
        {
            // The encryptor is checked once here, so Encrypt and Decrypt can use it without a null
            // check.
            Requires.NotNull(encryptor, "encryptor");
            Encryptor = encryptor;
        }

        /// <summary>
        /// Encrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public byte[] Encrypt(byte[] data)
        {
            Requires.NotNull(data, "data");
            // The result is exactly the encryptor's output, with no framing added. Decrypt
            // therefore accepts only output from an encryptor with the same settings.
            return Encryptor.Encrypt(data);
        }

        /// <summary>
        /// Decrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public byte[] Decrypt(byte[] data)
        {
            Requires.NotNull(data, "data");
            return Encryptor.Decrypt(data);
        }
    }
}
