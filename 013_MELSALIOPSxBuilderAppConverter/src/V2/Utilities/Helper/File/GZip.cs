/*
 * Packs a directory tree into a single GZip stream and unpacks it again using a custom entry
 * layout. Each file becomes an Int32 name length, the relative path as 2-byte chars, an Int32
 * content length, then the raw bytes. CompressDirectory appends one entry per file through
 * CompressFile, and DecompressToDirectory reads entries with DecompressFile until it returns
 * false. Integers and chars go through BitConverter, so both sides use the machine's byte order.
 * The progress callback, if given, receives each relative path before its entry is written or
 * extracted.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    public class GZip
    {
        public delegate void ProgressDelegate(string sMessage);

        public static void CompressFile(string sDir, string sRelativePath, GZipStream zipStream)
        {
            //Compress file name
            char[] chars = sRelativePath.ToCharArray();
            // The prefix counts chars, not bytes, and each char then takes sizeof(char) = 2 bytes:
            // "a\b.txt" writes 7, then 14 bytes.
            zipStream.Write(BitConverter.GetBytes(chars.Length), 0, sizeof(int));
            foreach (char c in chars)
                zipStream.Write(BitConverter.GetBytes(c), 0, sizeof(char));

            //Compress file content
            byte[] bytes = System.IO.File.ReadAllBytes(Path.Combine(sDir, sRelativePath));
            // The length prefix tells DecompressFile exactly how many bytes belong to this entry
            // before the next one begins.
            zipStream.Write(BitConverter.GetBytes(bytes.Length), 0, sizeof(int));
            zipStream.Write(bytes, 0, bytes.Length);
        }

        public static bool DecompressFile(string sDir, GZipStream zipStream, ProgressDelegate progress)
        {
            //Decompress file name
            byte[] bytes = new byte[sizeof(int)];
            int Readed = ReadFully(zipStream, bytes, sizeof(int));
            // Fewer than four bytes here means the stream ended between entries, or was cut short;
            // either way extraction stops.
            if (Readed < sizeof(int)) return false;

            int iNameLen = BitConverter.ToInt32(bytes, 0);
            bytes = new byte[sizeof(char)];
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < iNameLen; i++)
            {
                if (ReadFully(zipStream, bytes, sizeof(char)) < sizeof(char)) return false;
                char c = BitConverter.ToChar(bytes, 0);
                sb.Append(c);
            }

            string sFileName = sb.ToString();

            // Notify
            if (progress != null) progress(sFileName);

            //Decompress file content
            bytes = new byte[sizeof(int)];
            if (ReadFully(zipStream, bytes, sizeof(int)) < sizeof(int)) return false;
            int iFileLen = BitConverter.ToInt32(bytes, 0);

            bytes = new byte[iFileLen];
            int totalRead = 0;
            while (totalRead < bytes.Length)
            {
                int read = zipStream.Read(bytes, totalRead, bytes.Length - totalRead);
                if (read == 0) break;
                totalRead += read;
            }
            // A short read means the content was truncated; returning false ends extraction
            // without writing a partial file.
            if (totalRead < bytes.Length) return false;

            string sFilePath = Path.Combine(sDir, sFileName);
            // The combined path is resolved and must lie under sDir. An entry name such as
            // "..\x.txt" or an absolute path resolves elsewhere and raises InvalidDataException,
            // so nothing is written.
            if (!IsInsideDirectory(sDir, sFilePath))
                throw new InvalidDataException("Archive entry is located outside the target directory: " + sFileName);

            string sFinalDir = Path.GetDirectoryName(sFilePath);
            if (!Directory.Exists(sFinalDir))
                Directory.CreateDirectory(sFinalDir);

            using (FileStream outFile = new FileStream(sFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                outFile.Write(bytes, 0, iFileLen);

            return true;
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked for, so reading repeats until count bytes
        /// arrive or Read returns 0. Callers compare the returned total with count.
        /// </summary>
        private static int ReadFully(Stream stream, byte[] buffer, int count)
        {
            int total = 0;
            while (total < count)
            {
                int read = stream.Read(buffer, total, count - total);
                if (read == 0) break;
                total += read;
            }
            return total;
        }

        private static bool IsInsideDirectory(string sDir, string sFilePath)
        {
            string sBase = Path.GetFullPath(string.IsNullOrEmpty(sDir) ? "." : sDir);
            // The trailing separator stops a sibling such as "out2" from passing the prefix test
            // for "out"; the comparison also ignores case.
            if (!sBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                sBase += Path.DirectorySeparatorChar;

            string sFullPath = Path.GetFullPath(sFilePath);
            return sFullPath.StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
        }

        public static void CompressDirectory(string sInDir, string sOutFile, ProgressDelegate progress)
        {
            string[] sFiles = Directory.GetFiles(sInDir, "*.*", SearchOption.AllDirectories);
            // Offset where the relative path starts. For "C:\in" (length 5) it is 6, skipping the
            // separator, so "C:\in\a.txt" yields "a.txt".
            int iDirLen = sInDir[sInDir.Length - 1] == Path.DirectorySeparatorChar ? sInDir.Length : sInDir.Length + 1;

            using (FileStream outFile = new FileStream(sOutFile, FileMode.Create, FileAccess.Write, FileShare.None))
            using (GZipStream zipStream = new GZipStream(outFile, CompressionMode.Compress))
                foreach (string sFilePath in sFiles)
                {
                    string sRelativePath = sFilePath.Substring(iDirLen);

                    //Notify
                    if (progress != null) progress(sRelativePath);

                    CompressFile(sInDir, sRelativePath, zipStream);
                }
        }

        public static void DecompressToDirectory(string sCompressedFile, string sDir, ProgressDelegate progress)
        {
            // The loop body is empty: each DecompressFile call extracts one entry, and an
            // exception from it ends the loop and propagates.
            using (FileStream inFile = new FileStream(sCompressedFile, FileMode.Open, FileAccess.Read, FileShare.None))
            using (GZipStream zipStream = new GZipStream(inFile, CompressionMode.Decompress, true))
                while (DecompressFile(sDir, zipStream, progress)) ;
        }
    }
}
