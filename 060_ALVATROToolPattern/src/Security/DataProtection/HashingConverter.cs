/*
 * Converts digests between bytes and hex text and takes an int from them. For example, {0x0A,
 * 0xFF} becomes "0AFF" and parses back to the same bytes.
 */
using System;

namespace ALVATRO.ToolPattern.Security.DataProtection
{
    internal static class HashingConverter
    {
        public static byte[] ToByteArray(string value)
        {
            Requires.NotNullOrEmpty(value, "value");

            int length = value.Length;
            var data = new byte[length / 2];

            // Each pair of hex digits becomes one byte, so the input needs an even length; with
            // "ABC", Substring(2, 2) throws.
            for (int i = 0; i < length; i += 2)
                data[i / 2] = Convert.ToByte(value.Substring(i, 2), 16);

            return data;
        }

        public static string ToString(byte[] data)
        {
            Requires.NotNull(data, "data");

            string hashString = BitConverter.ToString(data);
            // BitConverter.ToString gives "0A-FF"; removing the dashes leaves "0AFF".
            hashString = hashString.Replace("-", string.Empty);

            return hashString;
        }

        public static int ToInt32(byte[] data)
        {
            Requires.NotNull(data, "data");

            // Reads the first four bytes in machine byte order, so shorter arrays throw.
            return BitConverter.ToInt32(data, 0);
        }
    }
}
