/*
 * Encrypts a byte array, and Decrypt turns encrypted output back into bytes.
 */
namespace ALVATRO.ToolPattern.Security.DataProtection
{
    public interface IEncryptor
    {
        byte[] Encrypt(byte[] data);
        byte[] Decrypt(byte[] data);
    }
}
