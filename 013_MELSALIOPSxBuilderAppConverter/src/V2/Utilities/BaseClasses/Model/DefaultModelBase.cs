/*
 * Loads an XML file into a DataModelBase and checks the file's version against the model's current
 * version. Load picks the path from the event args or the default path, and checks that the file
 * exists and a serializer type is set. It then deserializes into SerializedData, records
 * LoadedFilePath and calls CheckVersion. CheckVersion sets ConvertionRequired when the file is
 * older. Load's result does not carry the version warnings, so callers read ConvertionRequired
 * after a good load. The generic class below keeps only the file-name part of its default path.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model
{
    public class DefaultModelBase : ModelBase<DataModelBase>
    {
        /// <summary>
        /// Null or empty means the XML root name is taken from SerializerType itself.
        /// </summary>
        private readonly string _rootElement = null;
        private readonly string _defaultFilePath;

        public bool ConvertionRequired { get; private set; }

        public DefaultModelBase(string defaultFilePath)
        {
            _defaultFilePath = defaultFilePath;
        }

        public DefaultModelBase(string defaultFilePath, string rootElement) : this(defaultFilePath)
        {
            _rootElement = rootElement;
        }

        public override string DefaultFileName
        {
            get { return _defaultFilePath; }
        }

        #region Versionning

        /// <summary>
        /// Example with current 2.3: "3.0" and "2.4" warn too high, "2.3.1" passes, and "2.1" and
        /// "1.5" warn too low and set ConvertionRequired. new Version throws on a malformed or null
        /// string; when called from Load this is caught as a deserialize failure.
        /// </summary>
        public virtual IOperationResult CheckVersion()
        {
            if (SerializedData == null)
            {
                ApplicationContext.Logger.Error("Cannot check version if file was not deserialized");
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
            }

            if (SerializedData.Version == CurrentVersion)
                return OperationResult.GetGoodOperationResult();

            var fileVersion = new Version(SerializedData.Version);
            var message = string.Format("File version {0}. Current version {1}", fileVersion, CurrentVersion);
            Console.WriteLine(message);
            ApplicationContext.Logger.Information(message);

            if (fileVersion.Major > CurrentMajorVersion)
            {
                ApplicationContext.Logger.Warning("File major version is too high for file: " + LoadedFilePath);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_FILE_VERSION_TOO_HIGH);
            }
            if (fileVersion.Major == CurrentMajorVersion && fileVersion.Minor > CurrentMinorVersion)
            {
                ApplicationContext.Logger.Warning("File minor version is too high for file: " + LoadedFilePath);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_FILE_VERSION_TOO_HIGH);
            }
            // By here major is at most current and, if equal, minor is at most current, so this
            // holds only for equal major and minor.
            if (fileVersion.Major >= CurrentMajorVersion && (fileVersion.Major != CurrentMajorVersion || fileVersion.Minor >= CurrentMinorVersion))
                return OperationResult.GetGoodOperationResult();

            ApplicationContext.Logger.Warning("File version is too low. Trying to convert file: " + LoadedFilePath);
            ConvertionRequired = true;

            return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_FILE_VERSION_TOO_LOW);
        }

        #endregion

        #region File Load/Save

        public override IOperationResult Load(IFileEventArgs fileInfo = null)
        {
            // A null path fails with ERROR_AT_OPEN, while an empty one falls through to the
            // File.Exists check and reports not found.
            var loadFile = fileInfo != null && fileInfo.File != null ? fileInfo.File.FullName : _defaultFilePath;
            if (loadFile == null)
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
            if (!File.Exists(loadFile))
            {
                ApplicationContext.Logger.Error("Cannot load file: " + loadFile);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_FILE_NOT_FOUND);
            }
            if (SerializerType == null)
            {
                ApplicationContext.Logger.Error("No serializer defined to load file: " + loadFile);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_NO_SERIALIZER_DEFINED);
            }

            // Cleared first so a failed load leaves no data from an earlier file.
            SerializedData = null;
            try
            {
                XmlSerializer serializer = null;
                // With _rootElement set, the document's root element must carry that name instead
                // of the one derived from SerializerType.
                if (string.IsNullOrEmpty(_rootElement))
                    serializer = new XmlSerializer(SerializerType);
                else
                    serializer = new XmlSerializer(SerializerType, new XmlRootAttribute(_rootElement));
                using (XmlReader reader = XmlReader.Create(loadFile))
                {
                    // SerializerType must produce a DataModelBase or subclass; otherwise the cast
                    // throws and the catch reports ERROR_CANNOT_DESERIALIZE.
                    SerializedData = (DataModelBase)serializer.Deserialize(reader);
                }
                if (SerializedData == null)
                {
                    ApplicationContext.Logger.Error("Could not deserialize file: " + loadFile);
                    return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
                }

                // Set only after a non-null result, so LoadedFilePath keeps the previous path when
                // deserialization fails.
                LoadedFilePath = loadFile;

                // Check file version
                ConvertionRequired = false;
                // Reset first because CheckVersion only ever sets the flag; the result is
                // discarded, so too-high versions still load as good.
                CheckVersion();
            }
            catch (Exception exception)
            {
                // XmlSerializer wraps XML errors in an InvalidOperationException, so the inner
                // exception holds the underlying cause.
                ApplicationContext.Logger.Error("An exception occuring while deserializing file: " + loadFile + "." + exception.InnerException);
                SerializedData = null;
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
            }

            ApplicationContext.Logger.Debug("File loaded: " + loadFile);
            return OperationResult.GetGoodOperationResult();
        }

        #endregion

    }
    /// <summary>
    /// Unlike the non-generic class, this keeps only the file name: "C:\data\prices.xml" becomes
    /// "prices.xml".
    /// </summary>
    public class DefaultModelBase<TDataModel> : ModelBase<TDataModel>
        where TDataModel : class, IDataModel
    {
        private readonly string _defaultFilePath;

        public DefaultModelBase(string defaultFilePath)
        {
            // With a null or empty path, _defaultFilePath stays null and DefaultFileName returns
            // null.
            if (string.IsNullOrEmpty(defaultFilePath))
                return;

            var fileInfo = new FileInfo(defaultFilePath);
            _defaultFilePath = fileInfo.Name;
        }

        public override string DefaultFileName
        {
            get { return _defaultFilePath; }
        }
    }
}
