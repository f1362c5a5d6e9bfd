/*
 * Computes an SHA-1 hash as uppercase hex without dashes, from either a file path or an open
 * stream. The path overload copies the file to a randomly named file in the temporary project
 * folder, hashes the copy through the stream overload, then deletes it. Both overloads return null
 * rather than throwing on failure.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    public class HashFile
    {
        public static string Hash(string FilePath)
        {
            string hashValue = null;
            // A missing file returns null before anything is copied.
            if (System.IO.File.Exists(FilePath))
            {
                string temporaryFile = Path.Combine(ApplicationContext.Environment.TmpProjectFolder, System.IO.Path.GetRandomFileName());

                try
                {
                    System.IO.File.Copy(FilePath, temporaryFile, true);
                    using (var fileStream =
                                new System.IO.FileStream(
                                temporaryFile,
                                System.IO.FileMode.Open,
                                System.IO.FileAccess.Read))
                    {
                        hashValue = HashFile.Hash(fileStream);
                    }

                    System.IO.File.Delete(temporaryFile);

                }
                catch
                {
                }
            }
            return hashValue;
        }

        public static string Hash(Stream stream)
        {
            string hashValue = null;
            try
            {
                using (SHA1Managed sha1 = new SHA1Managed())
                {
                    // A 20-byte digest becomes 20 dash-separated hex pairs, and removing the
                    // dashes leaves 40 characters.
                    hashValue = BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", "");
                }
            }
            catch
            {
            }
            return hashValue;
        }
    }
}
