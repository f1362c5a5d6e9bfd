namespace ALVATRO.Framework.Parameters.Encryption
{
    using System;

    /// <summary>
    /// Decrypt is expected to reverse Encrypt so stored bytes round-trip to the serialized value.
    /// </summary>
    public interface IEncryptor
    {
        /// <summary>
        /// Encrypts the specified raw data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Encrypted data array</returns>
        Byte[] Encrypt(Byte[] data);

        /// <summary>
        /// Decrypts the specified encrypted data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Decrypted data array</returns>
        Byte[] Decrypt(Byte[] data);
    }
}
