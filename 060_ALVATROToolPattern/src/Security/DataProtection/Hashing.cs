/*
 * Computes HashValue digests of byte arrays, streams or strings with a chosen HashingAlgorithm.
 * Strings are encoded and then take the byte-array path. Validate recomputes the digest and
 * compares the bytes through HashValue.Equals.
 */
using System.IO;
using System.Text;

namespace ALVATRO.ToolPattern.Security.DataProtection
{
    public static class Hashing
    {
        private static Encoding Encoding
        {
            // Encoding.Unicode is UTF-16 little-endian with two bytes per character, so "ab"
            // hashes four bytes and gives a different digest than its UTF-8 bytes.
            get { return Encoding.Unicode; }
        }

        public static HashValue Compute(byte[] data, HashingAlgorithm algorithm)
        {
            Requires.NotNull(data, "data");

            var hashAlgorithm = HashingAlgorithmProvider.GetHashAlgorithm(algorithm);
            return new HashValue(hashAlgorithm.ComputeHash(data));
        }

        public static HashValue Compute(Stream data, HashingAlgorithm algorithm)
        {
            Requires.NotNull(data, "data");

            var hashAlgorithm = HashingAlgorithmProvider.GetHashAlgorithm(algorithm);
            // ComputeHash reads from the stream's current position to its end, so a stream that
            // has already been read must be rewound before it is hashed again.
            return new HashValue(hashAlgorithm.ComputeHash(data));
        }

        public static HashValue Compute(string data, HashingAlgorithm algorithm)
        {
            Requires.NotNullOrEmpty(data, "data");

            return Compute(Encoding.GetBytes(data), algorithm);
        }

        public static bool Validate(byte[] data, HashValue hashValue, HashingAlgorithm algorithm)
        {
            Requires.NotNull(data, "data");
            Requires.NotNull(hashValue, "hashValue");

            // hashValue must come from the same algorithm; otherwise the bytes differ and the
            // result is false.
            var currentHashValue = Compute(data, algorithm);
            return currentHashValue.Equals(hashValue);
        }

        public static bool Validate(Stream data, HashValue hashValue, HashingAlgorithm algorithm)
        {
            Requires.NotNull(data, "data");
            Requires.NotNull(hashValue, "hashValue");

            var currentHashValue = Compute(data, algorithm);
            return currentHashValue.Equals(hashValue);
        }

        public static bool Validate(string data, HashValue hashValue, HashingAlgorithm algorithm)
        {
            Requires.NotNullOrEmpty(data, "data");

            return Validate(Encoding.GetBytes(data), hashValue, algorithm);
        }
    }
}
