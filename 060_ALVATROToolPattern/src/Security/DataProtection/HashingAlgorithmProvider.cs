/*
 * Maps a HashingAlgorithm value to a HashAlgorithm by giving the member's name, such as "SHA256",
 * to HashAlgorithm.Create.
 */
using System;
using System.Security.Cryptography;

namespace ALVATRO.ToolPattern.Security.DataProtection
{
    internal static class HashingAlgorithmProvider
    {
        public static HashAlgorithm GetHashAlgorithm(HashingAlgorithm algorithm)
        {
            var algorithmName = Enum.GetName(typeof(HashingAlgorithm), algorithm);
            return HashAlgorithm.Create(algorithmName);
        }
    }
}
