/*
 * Persists troubleshooting reports in the application domain's machine-scoped isolated store, all
 * under one directory. Save writes each report as a binary-formatted .bin file plus a
 * data-contract .xml metadata file with the same base name, and returns that metadata.
 * GetReportsInfo reads every .xml file back into report infos, GetReport uses an info's file name
 * to find and deserialize the matching .bin, and Remove deletes both files. Failures surface as
 * SaveReportException, LoadReportException or RemoveReportException, and one metadata serializer
 * is created on first use and shared by all calls.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using ALVATRO.ToolPattern.Logging;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions;
    using ALVATRO.ToolPattern;

    /// <summary>
    /// Object for default IsolatedStorage logic of save, load, remove operations
    /// </summary>
    public class IsolatedStorageReportProvider : IReportStorageProvider
    {
        #region Fields

        /// <summary>
        /// Every .bin and .xml file lives directly in this directory of the isolated store.
        /// </summary>
        private const string StorageDirectory = "Troubleshooting";

        private readonly IsolatedStorageFile storage;

        /// <summary>
        /// Guards only the one-time creation of the metadata serializer.
        /// </summary>
        private object lockObject = new object();

        private DataContractSerializer serializer = null;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the serializer.
        /// </summary>
        protected DataContractSerializer Serializer
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the serializer
                // exists, and the inner test stops a second thread that waited on the lock from
                // building another one.
                if (this.serializer == null)
                {
                    lock (this.lockObject)
                    {
                        if (this.serializer == null)
                        {
                            this.serializer = new DataContractSerializer(typeof(TroubleshootingReportInfo));
                        }
                    }
                }

                return this.serializer;
            }
        }
        

        #endregion

        #region Construction

        public IsolatedStorageReportProvider()
        {
            // The store is opened once here and used by every later call on this instance.
            this.storage = IsolatedStorageFile.GetMachineStoreForDomain();
        }

        #endregion

        #region Implement interface IReportStorageProvider

        public ITroubleshootingReportInfo Save(ITroubleshootingReport report)
        {
            // Save creates the directory on demand, so a fresh store needs no setup before the
            // first report.
            if (!this.StorageDirectoryExists())
            {
                CreateDirectory();
            }

            return this.Store(report);
        }

        [SuppressMessage("Microsoft.Design", "CA1031", Justification="Design concern")]
        private ITroubleshootingReportInfo Store(ITroubleshootingReport report)
        {
            try
            {
                // For an ArchiveName of "report1.zip" this gives "Troubleshooting\report1.bin",
                // and the metadata path becomes "Troubleshooting\report1.xml".
                string binaryFilePath = GetBinaryFilePath(report);

                // FileMode.Create overwrites an earlier report with the same archive base name
                // instead of failing.
                using (Stream stream = GetFileStream(this.storage, binaryFilePath, FileMode.Create))
                {
                    IFormatter serializer = new BinaryFormatter();
                    serializer.Serialize(stream, report);

                    // The metadata is written while the binary stream is still open, so
                    // stream.Length is the full size of the serialized report.
                    using (Stream metadataStream = GetFileStream(this.storage, GetMetaDataFilePath(report), FileMode.Create))
                    {
                        var reportInfo = CreateReportInfo(binaryFilePath, stream.Length);
                        this.Serializer.WriteObject(metadataStream, reportInfo);

                        return reportInfo;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in either write, including a missing directory or a serialization
                // error, reaches the caller as SaveReportException with the cause inside.
                throw new SaveReportException("Unable to store report.", e);
            }
        }

        private static ITroubleshootingReportInfo CreateReportInfo(string binaryFileName, long fileSize)
        {
            // FileName keeps the directory-qualified .bin path; Load and the delete methods strip
            // it back to a base name.
            return
                new TroubleshootingReportInfo
                {
                    CreationDate = DateTime.Now,
                    FileName = binaryFileName,
                    FileSize = fileSize
                };
        }

        private static string GetMetaDataFilePath(ITroubleshootingReport report)
        {
            return Path.Combine(StorageDirectory, Path.GetFileNameWithoutExtension(report.ArchiveName) + ".xml");
        }

        private static string GetBinaryFilePath(ITroubleshootingReport report)
        {
            return Path.Combine(StorageDirectory, Path.GetFileNameWithoutExtension(report.ArchiveName) + ".bin");
        }

        private static Stream GetFileStream(IsolatedStorageFile storage, string file, FileMode mode)
        {
            return new IsolatedStorageFileStream(file, mode, storage);
        }

        private void CreateDirectory()
        {
            this.storage.CreateDirectory(StorageDirectory);
        }

        private bool StorageDirectoryExists()
        {
            // Asks the store for directory names matching the storage directory name and checks
            // whether that name is among them.
            var directories = this.storage.GetDirectoryNames(StorageDirectory);

            if (directories.Contains(StorageDirectory))
            {
                return true;
            }

            return false;
        }

        public IEnumerable<ITroubleshootingReportInfo> GetReportsInfo()            
        {
            // Returns an empty list, not null, when the directory does not exist yet.
            var infos = new List<ITroubleshootingReportInfo>();

            if (this.StorageDirectoryExists())
            {
                var metadata = this.GetMetaDataFileNames();

                foreach (var file in metadata)
                {
                    try
                    {
                        // A metadata file that cannot be read is logged and skipped, so one bad
                        // file does not hide the other reports.
                        infos.Add(LoadReportInfo(file));
                    }
                    catch (LoadReportException ex)
                    {
                        Logger.Error(LogConstants.LogSource, 9, "Unable to process troubleshooting state.", null, ex);
                    }
                }
            }

            return infos;
        }

        private string[] GetMetaDataFileNames()
        {
            // The pattern is appended to the directory name, so this lists every .xml file in the
            // storage directory.
            return this.GetMetaDataFileNames(@"\*.xml");
        }

        private string[] GetMetaDataFileNames(string pattern)
        {
           return this.storage.GetFileNames(StorageDirectory + @"\" + pattern);            
        }

        [SuppressMessage("Microsoft.Design", "CA1031", Justification = "Design concern")]
        private ITroubleshootingReportInfo LoadReportInfo(string fileName)
        {
            try
            {
                using (Stream stream = GetFileStream(this.storage, Path.Combine(StorageDirectory, fileName), FileMode.Open))
                {
                    // The as cast yields null instead of throwing when the file holds another
                    // type.
                    return this.Serializer.ReadObject(stream) as ITroubleshootingReportInfo;
                }
            }
            catch (Exception e)
            {
                // Open and read errors are wrapped, which is what lets GetReportsInfo catch only
                // LoadReportException.
                throw new LoadReportException("Unable to load reports.", e);
            }
        }

        public ITroubleshootingReport GetReport(ITroubleshootingReportInfo reportInfo)
        {
             return Load(reportInfo);
        }

        [SuppressMessage("Microsoft.Design", "CA1031", Justification="Design concern")]
        private ITroubleshootingReport Load(ITroubleshootingReportInfo reportInfo)
        {
            // Only the base name of the stored path is used, so an info whose FileName is
            // "Troubleshooting\report1.bin" looks for "report1.bin" in the storage directory.
            var fileName = Path.GetFileNameWithoutExtension(reportInfo.FileName) + ".bin";
            var file = StorageDirectory + @"\" + fileName;

            // GetFileNames with a full file path returns that file's name only if it exists, so
            // this is the existence test.
            if (this.storage.GetFileNames(file).Contains(fileName))
            {
                try
                {
                    using (Stream stream = GetFileStream(this.storage, file, FileMode.Open))
                    {
                        // The binder limits which types the formatter may build from the file; any
                        // other type stops deserialization with an exception that is wrapped
                        // below.
                        IFormatter formatter = new BinaryFormatter { Binder = new ReportTypesBinder() };
                        return (ITroubleshootingReport)formatter.Deserialize(stream);
                    }
                }
                catch (Exception e)
                {
                    throw new LoadReportException("Unable to load report.", e);
                }
            }

            // A missing binary file throws with no inner exception, unlike read failures.
            throw new LoadReportException("Report binary file doesn't exists.");
        }

        [SuppressMessage("Microsoft.Design", "CA1031", Justification="Design concern")]
        public void Remove(ITroubleshootingReportInfo reportInfo)
        {
            try
            {
                // With no storage directory there is nothing to delete, and Remove returns
                // quietly.
                if (this.StorageDirectoryExists())
                {
                    // Metadata goes first, so if deleting the binary then fails, the report
                    // already no longer appears in GetReportsInfo.
                    this.DeleteMetaDataFile(reportInfo);
                    this.DeleteBinaryDataFile(reportInfo);
                }
            }
            catch (Exception e)
            {
                throw new RemoveReportException("Unable to remove report from repository.", e);
            }
        }

        private void DeleteMetaDataFile(ITroubleshootingReportInfo reportInfo)
        {
            var fileName = Path.GetFileNameWithoutExtension(reportInfo.FileName) + ".xml";
            var file = StorageDirectory + @"\" + fileName;

            // Deleting a file that is absent is skipped, so removing an already removed report
            // does not throw.
            if (this.storage.GetFileNames(file).Contains(fileName))
            {
                this.storage.DeleteFile(file);
            }
        }

        private void DeleteBinaryDataFile(ITroubleshootingReportInfo reportInfo)
        {
            var fileName = Path.GetFileNameWithoutExtension(reportInfo.FileName) + ".bin";
            var file = StorageDirectory + @"\" + fileName;

            if (this.storage.GetFileNames(file).Contains(fileName))
            {
                this.storage.DeleteFile(file);
            }
        }

        #endregion

        /// <summary>
        /// Admits only the types a stored report is made of, so a report file creates no other object.
        /// </summary>
        private sealed class ReportTypesBinder : SerializationBinder
        {
            private static readonly Type[] ReportTypes =
                { typeof(TroubleshootingReport), typeof(List<IMailContent>), typeof(IMailContent[]), typeof(IMailContent), typeof(MailContent) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null when the name cannot be resolved, and null is not in
                // the list, so unresolved names are rejected as well.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (!ReportTypes.Contains(type))
                {
                    throw new SerializationException("Not a troubleshooting report type: " + typeName);
                }

                return type;
            }
        }
    }
}
