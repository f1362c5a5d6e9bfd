/*
 * Computes SHA-1 digests as hex strings, either of a file given by path or of an open stream. Any
 * failure is swallowed and returned as null.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using MELSALIO.Common.Interface.Helper;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Summary description for HashFile.
    /// </summary>
    public class HashFile
    {
        public static string Hash(string FilePath)
        {
            string Value = null;

            if (File.Exists(FilePath))
            {
                // The file is hashed through a copy with a random name in the project temp folder,
                // so the stream that is opened belongs to the copy and not the original.
                string tmp = Path.Combine(ApplicationContext.Environment.TmpProjectFolder, Path.GetRandomFileName());

                try
                {
                    File.Copy(FilePath, tmp, true);
                    using (FileStream fs = new FileStream(tmp, FileMode.Open, FileAccess.Read))
                    {
                        Value = Hash(fs);
                    }
                    File.Delete(tmp);
                }
                catch
                {
                }
            }

            return Value;
        }

        /// <summary>
        /// Reads from the stream's current position to its end. For example, bytes 0x0A, 0xFF
        /// become "0A-FF" from BitConverter and then "0AFF", so a SHA-1 digest gives 40 uppercase
        /// hex characters.
        /// </summary>
        public static string Hash(Stream stream)
        {
            string Value = null;
            try
            {
                using (SHA1Managed sha1 = new SHA1Managed())
                {
                    // Hash file
                    Value = BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", "");
                }
            }
            catch
            {
            }

            return Value;
        }
    }
}
