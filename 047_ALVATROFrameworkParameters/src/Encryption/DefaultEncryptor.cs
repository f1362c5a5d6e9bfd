namespace ALVATRO.Framework.Parameters.Encryption
{
    /// <summary>
    /// Sample encryptor used as a default value
    /// </summary>
    public class DefaultEncryptor : IEncryptor
    {
        /// <summary>
        /// Returns the same array unchanged, so data is stored as given.
        /// </summary>
        public byte[] Encrypt(byte[] data)
        {
            return data;
        }

        public byte[] Decrypt(byte[] data)
        {
            return data;
        }
    }
}
