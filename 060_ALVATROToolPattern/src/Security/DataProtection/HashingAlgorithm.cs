/*
 * Each member's name is the text HashingAlgorithmProvider passes to HashAlgorithm.Create.
 */
namespace ALVATRO.ToolPattern.Security.DataProtection
{
    public enum HashingAlgorithm
    {
        MD5,
        RIPEMD160,
        SHA,
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }
}
