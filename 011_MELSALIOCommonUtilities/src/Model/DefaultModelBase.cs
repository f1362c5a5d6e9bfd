/*
 * Loads an XML file into a DataModelBase and compares its version with the model's current
 * version. Load picks the file, checks that it exists and that SerializerType is set, and
 * deserializes it with XmlSerializer, optionally under a custom root element name. It then records
 * LoadedFilePath and runs CheckVersion, which may set ConvertionRequired. SerializedData is
 * cleared before each attempt and again on any exception, so after a failed load it is null.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;


namespace MELSALIO.Common.Utilities.Model
{
    public class DefaultModelBase : ModelBase<DataModelBase>
    {
        #region Fields

        private readonly string _defaultFilePath;
        private readonly string _rootElement;
        #endregion

        #region Properties

        /// <summary>
        /// True only after a successful load whose version is lower than the current one. Each
        /// successful deserialization resets it to false, while a load that fails before that point
        /// leaves the previous value.
        /// </summary>
        public Boolean ConvertionRequired { get; private set; }
        #endregion

        #region LifeCycle
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="defaultFilePath"></param>
        public DefaultModelBase(string defaultFilePath)
        {
            _defaultFilePath = defaultFilePath;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="defaultFilePath"></param>
        /// <param name="rootElement"></param>
        public DefaultModelBase(string defaultFilePath, string rootElement)
            : this(defaultFilePath)
        {
            // When this is non-empty, Load deserializes with it as the XML root element name
            // instead of the serializer's default root.
            _rootElement = rootElement;
        }
        #endregion

        #region Members

        public override string DefaultFileName { get { return _defaultFilePath; } }

        /// <summary>
        /// Check the version number of a deserialized file
        /// </summary>
        /// <returns></returns>
        public virtual IOperationResult CheckVersion()
        {
            DataModelBase model = SerializedData;
            if (model == null)
            {
                // CheckVersion is public, so it can be called before any Load; with no data it
                // reports a failure instead of comparing.
                ApplicationContext.Logger.Error("Cannot check version if file was not deserialized");
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
            }

            // An exact string match succeeds without parsing, so a version text equal to
            // CurrentVersion passes even if System.Version could not parse it.
            if (model.Version == CurrentVersion)
            {
                return OperationResult.GetGoodOperationResult();
            }

            Version modelVersion = new Version(model.Version);

            // A newer file is accepted with a warning, and ConvertionRequired is left unchanged.
            if (modelVersion.Major > CurrentMajorVersion)
            {
                ApplicationContext.Logger.Warning("File major version is too high for file: " + LoadedFilePath);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_FILE_VERSION_TOO_HIGH);
            }
            if ((modelVersion.Major == CurrentMajorVersion) && (modelVersion.Minor > CurrentMinorVersion))
            {
                ApplicationContext.Logger.Warning("File minor version is too high for file: " + LoadedFilePath);
                return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_FILE_VERSION_TOO_HIGH);
            }

            // Reached only when major and minor equal the current ones. For example, with
            // CurrentMajorVersion 2 and CurrentMinorVersion 3, a file version of 2.3.1 differs
            // from the current string but succeeds here.
            if (modelVersion.Major >= CurrentMajorVersion && (modelVersion.Major != CurrentMajorVersion || modelVersion.Minor >= CurrentMinorVersion))
            {
                return OperationResult.GetGoodOperationResult();
            }

            // Anything older is flagged for conversion: with current major 2 and minor 3, both 2.2
            // and 1.9 end here.
            ApplicationContext.Logger.Warning("File version is too low. Trying to convert file: " + LoadedFilePath);
            ConvertionRequired = true;
            return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_FILE_VERSION_TOO_LOW);
        }

        ///<inheritdoc />
        public override IOperationResult Load(IFileEventArgs fileInfo = null)
        {
            // An explicit file in the event arguments wins; otherwise the path given to the
            // constructor is used.
            String loadFileName = fileInfo != null && fileInfo.File != null ? fileInfo.File.FullName : _defaultFilePath;

            if (loadFileName == null)
            {
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
            }

            if (!File.Exists(loadFileName))
            {
                ApplicationContext.Logger.Error("Cannot load file: " + loadFileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_FILE_NOT_FOUND);
            }
            if (SerializerType == null)
            {
                ApplicationContext.Logger.Error("No serializer defined to load file: " + loadFileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_NO_SERIALIZER_DEFINED);
            }

            // Cleared first so that a deserialization failure cannot leave data from an earlier
            // load in place.
            SerializedData = null;
            try
            {
                XmlSerializer serializer = null;
                if (String.IsNullOrEmpty(_rootElement))
                {
                    serializer = new XmlSerializer(SerializerType);
                }
                else
                {
                    serializer = new XmlSerializer(SerializerType, new XmlRootAttribute(_rootElement));
                }
                using (XmlReader reader = XmlReader.Create(loadFileName))
                {
                    SerializedData = (DataModelBase)serializer.Deserialize(reader);
                }

                if (SerializedData == null)
                {
                    ApplicationContext.Logger.Error("Could not deserialize file: " + loadFileName);
                    return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
                }

                // Recorded before CheckVersion because its warning messages include
                // LoadedFilePath.
                LoadedFilePath = loadFileName;
                ConvertionRequired = false;
                // This runs inside the try, so an unparsable version string is reported as
                // ERROR_CANNOT_DESERIALIZE. Its result is not returned: Load still reports success, and
                // callers read ConvertionRequired.
                CheckVersion();

            }
            catch (Exception e)
            {
                ApplicationContext.Logger.Error("An exception occuring while deserializing file: " + loadFileName + "." + e.InnerException);
                SerializedData = null;
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
            }

            ApplicationContext.Logger.Debug("File loaded: " + loadFileName);
            return OperationResult.GetGoodOperationResult();
        }
        #endregion
    }
}
