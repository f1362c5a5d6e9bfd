/*
 * File system helpers that create and recursively delete directories under a shared lock and
 * compare two directory trees file by file. The comparison lists every file under each root and
 * matches the two lists in enumeration order with FileCompare. FileCompare treats files as equal
 * when their name, length and content hash agree, and files from the first tree that differ are
 * written to the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    using File = System.IO.File;

    internal class FileCompare : IEqualityComparer<FileInfo>
    {
        #region IEqualityComparer<FileInfo> Members

        public bool Equals(FileInfo f1, FileInfo f2)
        {
            // The name and length checks come first and short-circuit, so HashFile.Hash reads both
            // files only when those checks already match.
            return (f1.Name == f2.Name && f1.Length == f2.Length && HashFile.Hash(f1.FullName) == HashFile.Hash(f2.FullName));
        }

        public int GetHashCode(FileInfo fi)
        {
            // The hash uses only name and length, which files equal under Equals always share, so
            // it stays consistent with Equals without reading any contents.
            string s = $"{fi.Name}{fi.Length}";
            return s.GetHashCode();
        }
        #endregion
    }

    public class FileUtilities
    {
        public static string GetDirectoryName(string fileFromCurrentDir)
        {
            return Path.GetDirectoryName(fileFromCurrentDir);
        }

        /// <summary>
        /// One lock guards both creation and deletion, so CreateDirectory cannot run while
        /// DeleteDirectory is removing a tree, as long as both go through these methods.
        /// </summary>
        static readonly object DeleteLock = new object();

        public static string CreateDirectory(string path)
        {
            lock (DeleteLock)
            {
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void DeleteDirectoryAndInnerFiles(string targetDir)
        {
            if (!Directory.Exists(targetDir))
                return;

            string[] files = Directory.GetFiles(targetDir);
            string[] dirs = Directory.GetDirectories(targetDir);

            foreach (string file in files)
            {
                // Clearing the attributes first lets read-only files be deleted, because
                // File.Delete fails on them.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectoryAndInnerFiles(dir);
            }

            // A non-recursive delete is enough here because every file and subdirectory was
            // removed above; a directory that is not empty would make this throw.
            Directory.Delete(targetDir, false);
        }

        public static void DeleteDirectory(string path)
        {
            lock (DeleteLock)
            {
                if (Directory.Exists(path)) DeleteDirectoryAndInnerFiles(path);
            }
        }

        public static bool CompareDirectoryContents(string directory1, string directory2)
        {
            var dir1 = new DirectoryInfo(directory1);
            var dir2 = new DirectoryInfo(directory2);

            IEnumerable<FileInfo> list1 = dir1.GetFiles("*.*", SearchOption.AllDirectories);
            IEnumerable<FileInfo> list2 = dir2.GetFiles("*.*", SearchOption.AllDirectories);

            var fileCompare = new FileCompare();
            // SequenceEqual compares position by position, so the trees count as identical only
            // when they list the same number of files in a matching order.
            bool areIdentical = list1.SequenceEqual(list2, fileCompare);

            if (!areIdentical)
            {
                // Except yields only files of the first tree that have no match in the second, so
                // extra files in the second tree are not reported.
                var different = list1.Except(list2, fileCompare);
                foreach (FileInfo fi in different)
                {
                    Console.WriteLine($"File {fi} differs");
                }
            }

            return areIdentical;
        }
    }
}
