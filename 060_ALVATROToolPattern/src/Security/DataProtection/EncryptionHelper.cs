using System;
using System.Text;
using CommonServiceLocator;

namespace ALVATRO.ToolPattern.Security.DataProtection
{
    /// <summary>
    /// Text form of the program's encryption service: a token is the Base64 text of the encrypted UTF-8 bytes.
    /// </summary>
    public static class EncryptionHelper
    {
        /// <summary>
        /// Decrypts a Base64 token with the registered <see cref="IEncryptionService"/>; throws when the token is
        /// not Base64, does not decrypt, or no encryption service is registered yet.
        /// </summary>
        public static string Decrypt(string token)
        {
            Requires.NotNull(token, "token");

            IEncryptionService encryption = ServiceLocator.Current.GetInstance<IEncryptionService>();
            return Encoding.UTF8.GetString(encryption.Decrypt(Convert.FromBase64String(token)));
        }
    }
}
