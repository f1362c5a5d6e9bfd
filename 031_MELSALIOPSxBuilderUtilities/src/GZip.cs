/*
 * Packs a directory tree into one GZip stream and unpacks it again using a simple record format.
 * For each file, CompressFile writes a 4-byte name length counted in chars, the relative path as
 * 2-byte chars, a 4-byte content length and then the raw bytes. DecompressToDirectory calls
 * DecompressFile repeatedly, each call reading one such record, until a short read returns false.
 * An optional ProgressDelegate receives each relative path as it is handled.
 */
using System.IO;
using System.IO.Compression;
using System;

namespace MELSALIO.PSxBuilder.Utilities
{
    public class GZip
    {
        public static void CompressFile(string sDir, string sRelativePath, GZipStream zipStream)
        {
            //Compress file name
            char[] chars = sRelativePath.ToCharArray();
            // Counts and chars go through BitConverter, so byte order follows the machine. For
            // example, "a\b.txt" writes 7 as four bytes, followed by 14 bytes of chars.
            zipStream.Write(BitConverter.GetBytes(chars.Length), 0, sizeof(int));
            foreach (char c in chars)
                zipStream.Write(BitConverter.GetBytes(c), 0, sizeof(char));

            //Compress file content
            byte[] bytes = File.ReadAllBytes(Path.Combine(sDir, sRelativePath));
            zipStream.Write(BitConverter.GetBytes(bytes.Length), 0, sizeof(int));
            zipStream.Write(bytes, 0, bytes.Length);
        }

        public static bool DecompressFile(string sDir, GZipStream zipStream, ProgressDelegate progress)
        {
            //Decompress file name
            byte[] bytes = new byte[sizeof(int)];
            int Readed = ReadFully(zipStream, bytes, sizeof(int));
            // Running out of data before the name length, as at the end of the stream, returns
            // false and ends the DecompressToDirectory loop.
            if (Readed < sizeof(int))
                return false;

            int iNameLen = BitConverter.ToInt32(bytes, 0);
            bytes = new byte[sizeof(char)];
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < iNameLen; i++)
            {
                if (ReadFully(zipStream, bytes, sizeof(char)) < sizeof(char))
                    return false;
                char c = BitConverter.ToChar(bytes, 0);
                sb.Append(c);
            }
            string sFileName = sb.ToString();
            if (progress != null)
                progress(sFileName);

            //Decompress file content
            bytes = new byte[sizeof(int)];
            if (ReadFully(zipStream, bytes, sizeof(int)) < sizeof(int))
                return false;
            int iFileLen = BitConverter.ToInt32(bytes, 0);

            bytes = new byte[iFileLen];
            int offset = 0;
            // Reads until the declared length is reached or the stream ends. If the stream ends
            // early, the remaining bytes stay zero.
            while (offset < bytes.Length)
            {
                int read = zipStream.Read(bytes, offset, bytes.Length - offset);
                if (read <= 0)
                    break;
                offset += read;
            }

            string sFilePath = Path.Combine(sDir, sFileName);
            // A name that resolves outside sDir, such as "..\x", is not written. It still returns
            // true, because its body has already been consumed and the following records stay
            // aligned.
            if (!IsInsideDirectory(sDir, sFilePath))
                return true;

            string sFileDir = Path.GetDirectoryName(sFilePath);
            if (!Directory.Exists(sFileDir))
                Directory.CreateDirectory(sFileDir);

            using (FileStream outFile = new FileStream(sFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                outFile.Write(bytes, 0, iFileLen);
            return true;
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked for, so this loops until count bytes
        /// arrive or the stream ends, and returns how many were read.
        /// </summary>
        private static int ReadFully(Stream stream, byte[] buffer, int count)
        {
            int total = 0;
            while (total < count)
            {
                int n = stream.Read(buffer, total, count - total);
                if (n <= 0)
                    break;
                total += n;
            }
            return total;
        }

        private static bool IsInsideDirectory(string sDir, string sFilePath)
        {
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(sDir) ? "." : sDir);
            // The trailing separator stops a sibling such as "C:\out2" from matching the base
            // "C:\out". The prefix test ignores case.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;

            string fullPath = Path.GetFullPath(sFilePath);
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        public static void CompressDirectory(string sInDir, string sOutFile, ProgressDelegate progress)
        {
            string[] files = Directory.GetFiles(sInDir, "*.*", SearchOption.AllDirectories);
            // Index where the relative path begins, skipping the separator after sInDir unless it
            // already ends with one. For example, "C:\in" (length 5) gives 6, so "C:\in\a\b.txt"
            // becomes "a\b.txt".
            int iDirPos = (sInDir[sInDir.Length - 1] == Path.DirectorySeparatorChar) ? sInDir.Length : sInDir.Length + 1;

            using (FileStream outFile = new FileStream(sOutFile, FileMode.Create, FileAccess.Write, FileShare.None))
            using (GZipStream Compress = new GZipStream(outFile, CompressionMode.Compress))
            {
                foreach (string filePath in files)
                {
                    string relativePath = filePath.Substring(iDirPos);
                    if (progress != null)
                        progress(relativePath);

                    GZip.CompressFile(sInDir, relativePath, Compress);
                }
            }
        }

        public static void DecompressToDirectory(string sCompressedFile, string sDir, ProgressDelegate progress)
        {
            using (FileStream inFile = new FileStream(sCompressedFile, FileMode.Open, FileAccess.Read, FileShare.None))
            using (GZipStream decompress = new GZipStream(inFile, CompressionMode.Decompress, true))
            {
                while (DecompressFile(sDir, decompress, progress)) ;
            }
        }

        public delegate void ProgressDelegate(string sMessage);
    }
}
