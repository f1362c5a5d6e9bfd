/*
 * Base for file-backed component models that keep their Data as XML through XmlSerializer. Each
 * public lifecycle operation calls a protected Internal hook. It then raises a prebuilt success or
 * failure event through ApplicationContext.EventManager, and most operations record the outcome in
 * a state flag. InternalOpen and InternalSave do the real file work; InternalConvert,
 * InternalCheck and InternalGenerate succeed by default and are meant to be overridden. Saving
 * stamps the data with the current version and a hash of its own serialized content. Opening while
 * data is held closes the model first.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Base class for the model used by Components.
    /// The data was previously known as the PersistenceUnit.
    /// </summary>
    /// <typeparam name="TSerializationModelType">Data serialzed by the ComponentModelBase.</typeparam>
    public abstract class ModelBase<TSerializationModelType> : IModel<TSerializationModelType> where TSerializationModelType : class, IDataModel
    {
        /// <summary>
        /// The model used for Serialization (Load / Save) of the file.
        /// </summary>
        protected System.Type SerializerType = typeof(TSerializationModelType);

        /// <summary>
        /// The data serialized to the file.
        /// </summary>
        protected TSerializationModelType SerializedData = default(TSerializationModelType);

        /// <summary>
        /// Duration given to every failure event, against 1 for the success events.
        /// </summary>
        private const int ErrorDuration = 7;

        /// <summary>
        /// The success and failure events are built once in the constructor and raised again on
        /// every later call of the matching operation.
        /// </summary>
        private readonly MELSALIO.Common.Interface.Event.IEvent _newOperationSuccessful;
        private readonly MELSALIO.Common.Interface.Event.IEvent _loadOperationSuccessful;
        private readonly MELSALIO.Common.Interface.Event.IEvent _closeOperationSuccessful;
        private readonly MELSALIO.Common.Interface.Event.IEvent _saveOperationSuccessful;
        private readonly MELSALIO.Common.Interface.Event.IEvent _generationOperationSuccessful;
        private readonly MELSALIO.Common.Interface.Event.IEvent _checkOperationSuccessful;
        private readonly MELSALIO.Common.Interface.Event.IEvent _convertionOperationSuccessful;

        private readonly MELSALIO.Common.Interface.Event.IEvent _newOperationFailure;
        private readonly MELSALIO.Common.Interface.Event.IEvent _loadOperationFailure;
        private readonly MELSALIO.Common.Interface.Event.IEvent _saveOperationFailure;
        private readonly MELSALIO.Common.Interface.Event.IEvent _generationOperationFailure;
        private readonly MELSALIO.Common.Interface.Event.IEvent _checkOperationFailure;
        private readonly MELSALIO.Common.Interface.Event.IEvent _convertionOperationFailure;
        /// <summary>
        /// Set by New and Load, Generate, Check and Convert from each operation's result. Close
        /// does not reset them, and Save does not touch them.
        /// </summary>
        private bool _isModelOpenedSuccessfully;
        private bool _isModelGeneratedSuccessfully;
        private bool _isModelCheckedSuccessfully;
        private bool _isModelConvertedSuccessfully;

        /// <summary>
        /// Set only after a successful deserialization and cleared by Close. InternalSave falls
        /// back to it when no file name is given.
        /// </summary>
        protected string LoadedFilePath;


        /// <summary>
        /// With the minor version at 0, the version built by CurrentVersion defaults to "1.0".
        /// </summary>
        private int _currentMajorVersion = 1;
        private System.Version _version;
        private int _currentMinorVersion;


        protected ModelBase()
        {
            _isModelOpenedSuccessfully = false;
            _isModelGeneratedSuccessfully = false;
            _isModelCheckedSuccessfully = false;
            _isModelConvertedSuccessfully = false;

            // Success events are built with IsDisplayed false and Duration 1.
            _newOperationSuccessful = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.NEW_OK_MESSAGE,
                IsDisplayed = false,
                ClassName = GetType().Name,
                Duration = 1
            };
            _loadOperationSuccessful = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.LOAD_OK_MESSAGE,
                IsDisplayed = false,
                ClassName = GetType().Name,
                Duration = 1
            };
            _closeOperationSuccessful = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.CLOSE_OK_MESSAGE,
                IsDisplayed = false,
                ClassName = GetType().Name,
                Duration = 1
            };
            _saveOperationSuccessful = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.SAVE_OK_MESSAGE,
                IsDisplayed = false,
                ClassName = GetType().Name,
                Duration = 1
            };
            _generationOperationSuccessful = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.GENERATION_OK_MESSAGE,
                IsDisplayed = false,
                ClassName = GetType().Name,
                Duration = 1
            };
            _checkOperationSuccessful = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.CHECK_OK_MESSAGE,
                IsDisplayed = false,
                ClassName = GetType().Name,
                Duration = 1
            };
            _convertionOperationSuccessful = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.CONVERSION_OK_MESSAGE,
                IsDisplayed = false,
                ClassName = GetType().Name,
                Duration = 1
            };

            // Failure events are built with IsDisplayed true but still use EventType.Information.
            // IsValid takes a method group, not a value, so the flag is read when the delegate is
            // called, not frozen here at false. New, Load and Save failures all use the opened
            // flag.
            _newOperationFailure = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.NEW_ERROR_MESSAGE,
                IsDisplayed = true,
                ClassName = GetType().Name,
                Duration = ErrorDuration,
                IsValid = IsModelOpenedSuccessfully
            };
            _loadOperationFailure = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.LOAD_ERROR_MESSAGE,
                IsDisplayed = true,
                ClassName = GetType().Name,
                Duration = ErrorDuration,
                IsValid = IsModelOpenedSuccessfully
            };
            _saveOperationFailure = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.SAVE_ERROR_MESSAGE,
                IsDisplayed = true,
                ClassName = GetType().Name,
                Duration = ErrorDuration,
                IsValid = IsModelOpenedSuccessfully
            };
            // Generation, check and conversion failures each read the flag of their own operation.
            _generationOperationFailure = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.GENERATION_ERROR_MESSAGE,
                IsDisplayed = true,
                ClassName = GetType().Name,
                Duration = ErrorDuration,
                IsValid = IsModelGeneratedSuccessfully
            };
            _checkOperationFailure = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.CHECK_ERROR_MESSAGE,
                IsDisplayed = true,
                ClassName = GetType().Name,
                Duration = ErrorDuration,
                IsValid = IsModelCheckedSuccessfully
            };
            _convertionOperationFailure = new Event(EventType.Information)
            {
                Message = MELSALIO.Common.Resources.Translations.CONVERSION_ERROR_MESSAGE,
                IsDisplayed = true,
                ClassName = GetType().Name,
                Duration = ErrorDuration,
                IsValid = IsModelConvertedSuccessfully
            };
        }

        #region Accessors

        public override TSerializationModelType Data
        {
            get { return SerializedData; }
            set { SerializedData = value; }
        }

        public override string CurrentFile
        {
            get { return LoadedFilePath; }
        }

        /// <summary>
        /// Returns an empty string, not null, while no data is held.
        /// </summary>
        public string FileHash => Data == null ? string.Empty : Data.FileHash;

        public string CurrentVersion
        {
            //Behavior if version is not set.
            get
            {
                // Built lazily from the major and minor parts on first read and then cached. For
                // example, major 1 and minor 0 give "1.0". After that first read, changing
                // CurrentMajorVersion or CurrentMinorVersion directly no longer changes this
                // value; only the setter replaces it.
                if (_version == null)
                {
                    _version = new Version(CurrentMajorVersion, CurrentMinorVersion);
                }
                return _version.ToString();
            }
            set
            {
                // Throws for text System.Version cannot parse. "2.5" stores the version and sets
                // major 2 and minor 5, which keeps the parts and the cached value in step.
                _version = new Version(value);
                CurrentMajorVersion = _version.Major;
                CurrentMinorVersion = _version.Minor;
            }
        }

        /// <summary>
        /// Virtual, but an override only affects CurrentVersion before its first read or after the
        /// setter runs.
        /// </summary>
        public virtual int CurrentMajorVersion
        {
            get { return _currentMajorVersion; }
            set { _currentMajorVersion = value; }
        }

        public virtual int CurrentMinorVersion
        {
            get { return _currentMinorVersion; }
            set { _currentMinorVersion = value; }
        }

        #endregion Accessors

        /// <summary>
        /// Accessors to the model state.
        /// </summary>
        /// <returns></returns>
        private bool IsModelOpenedSuccessfully()
        {
            return _isModelOpenedSuccessfully;
        }

        private bool IsModelConvertedSuccessfully()
        {
            return _isModelConvertedSuccessfully;
        }

        private bool IsModelCheckedSuccessfully()
        {
            return _isModelCheckedSuccessfully;
        }

        private bool IsModelGeneratedSuccessfully()
        {
            return _isModelGeneratedSuccessfully;
        }

        /// <summary>
        /// Needs a non-null path to an existing file and a non-null SerializerType. Each missing
        /// precondition returns its own error code before any state changes, so earlier data is
        /// kept in those cases.
        /// </summary>
        protected virtual IOperationResult InternalOpen(string fileName = null)
        {
            if (fileName == null)
            {
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
            }
            if (!File.Exists(fileName))
            {
                ApplicationContext.Logger.Error("Cannot load file: "+fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_FILE_NOT_FOUND);
            }
            if (SerializerType == null)
            {
                ApplicationContext.Logger.Error("No serializer defined to load file: " + fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_NO_SERIALIZER_DEFINED);
            }

            // Closing here clears the path and raises the close event before deserializing. A
            // failed read therefore leaves no stale data behind.
            if (SerializedData != null)
            {
                Close();
            }

            try
            {
                // Get The serialized Data from the file
                XmlSerializer serializer = new XmlSerializer(SerializerType);
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    // The cast fails, and the catch below handles it, if the XML root does not
                    // deserialize to TSerializationModelType.
                    SerializedData = (TSerializationModelType)serializer.Deserialize(reader);
                }

                // LoadedFilePath is only updated once deserialization has produced an object.
                if (SerializedData == null)
                {
                    ApplicationContext.Logger.Error("Could not deserialize file: " + fileName);
                    return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
                }

                LoadedFilePath = fileName;
            }
            catch (Exception e)
            {
                // Only the inner exception is appended to the message, so an exception without one
                // logs nothing after the dot.
                ApplicationContext.Logger.Error("An exception occuring while deserializing file: " + fileName + "." + e.InnerException);
                // Clears any partly assigned data and the path, so a failed open leaves the model
                // empty.
                Close();

                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
            }

            ApplicationContext.Logger.Debug("File loaded: "+fileName);
            return OperationResult.GetGoodOperationResult();
        }

        protected virtual IOperationResult InternalSave(string fileName = null)
        {

            // A null name falls back to the loaded file, and failing that to DefaultFileName in
            // the project folder. Path.Combine returns the second path when it is rooted. For
            // example, "C:\p\a.xml" is kept as it is, while "a.xml" becomes ProjectFolder\a.xml.
            if (fileName == null)
            {
                fileName = LoadedFilePath ?? Path.Combine(ApplicationContext.Environment.ProjectFolder, DefaultFileName);
            }
            else
            {
                fileName = Path.Combine(ApplicationContext.Environment.ProjectFolder, fileName);
            }

            // Checked before serializing, so a model with no serializer or no data fails without
            // touching the file.
            if (SerializerType == null)
            {
                ApplicationContext.Logger.Error("No serializer defined to load file: " + fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_NO_SERIALIZER_DEFINED);
            }

            if (SerializedData == null)
            {
                ApplicationContext.Logger.Error("No data to be saved in file: " + fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_SERIALIZE);
            }

            try
            {
                // REQ - ALVATRO - Tool - FileChecksum - SaveFileChecksum
                // REQ - ALVATRO - Tool - FileVersion
                XmlSerializer serializer = new XmlSerializer(SerializerType);


                // Compute a hash of the file so that we can check further on if it got corrupted.
                using (MemoryStream ms = new MemoryStream())
                {
                    // The hash field is blanked before the first pass. The stored hash therefore
                    // covers the document as serialized with an empty FileHash and with this
                    // version.
                    SerializedData.FileHash = "";
                    // Writes CurrentVersion into the data, so the saved file always carries the
                    // model's version, not the version it was loaded with.
                    SerializedData.Version = CurrentVersion;
                    // Write in the memory Stream
                    using (XmlWriter writer = XmlWriter.Create(ms, new XmlWriterSettings { Indent = true }))
                    {
                        // The first pass exists only to produce the bytes that are hashed.
                        serializer.Serialize(writer, SerializedData);
                    }

                    // Hash the Stream
                    ms.Flush();
                    // Rewinds to the start, because after writing, the position sits at the end
                    // and the hash would read nothing.
                    ms.Position = 0;
                    SerializedData.FileHash = HashFile.Hash(ms);


                    // Empties the stream so the second pass does not get appended after the first;
                    // setting Capacity to 0 also releases the buffer.
                    ms.SetLength(0);
                    ms.Capacity = 0;

                    // Write again in the memory stream to fetch the XML Document
                    using (XmlWriter writer = XmlWriter.Create(ms, new XmlWriterSettings { Indent = true }))
                    {
                        // Second pass, now including the computed hash; only these bytes reach the
                        // file.
                        serializer.Serialize(writer, SerializedData);
                    }

                    // Write Stream on File
                    using (FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    {
                        // WriteTo copies the whole buffer regardless of Position. FileMode.Create
                        // replaces any existing file with the new contents.
                        ms.WriteTo(file);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in serializing or writing returns ERROR_CANNOT_SERIALIZE. FileHash
                // and Version stay on the data as set during the attempt.
                ApplicationContext.Logger.Error("An exception occuring while serializing file: " + fileName + ". " + e.InnerException);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_SERIALIZE);
            }
            ApplicationContext.Logger.Debug("File saved: " + fileName + " / File hash: " + SerializedData.FileHash);
            return OperationResult.GetGoodOperationResult();
        }

        protected virtual IOperationResult InternalConvert(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        protected virtual IOperationResult InternalCheck(IEventArgs checkScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        protected virtual IOperationResult InternalGenerate(IEventArgs generateScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        #region IModel Implementation

        /// <summary>
        /// Copies the stub file DefaultFileName from ResourcesPath to the target, overwriting it,
        /// and then opens the target. Without a stub, the target must already exist or the open
        /// fails with ERROR_FILE_NOT_FOUND.
        /// </summary>
        public override IOperationResult New(IFileEventArgs fileInfo = null)
        {
            // For this model, the file does not come from outside, but copied locally
            string stubFile = Path.Combine(ApplicationContext.Environment.ResourcesPath, DefaultFileName);
            // With no file given, the target is DefaultFileName inside TemporaryProjectsPath.
            string stubPath = fileInfo?.File == null ? Path.Combine(ApplicationContext.Environment.TemporaryProjectsPath, DefaultFileName) : fileInfo.File.FullName;
            // only do this operation if a stub exists
            if (File.Exists(stubFile))
            {
                File.Copy(stubFile, stubPath, true);
            }

            // New and Load share InternalOpen and the opened flag, but each raises its own events.
            IOperationResult operationResult = InternalOpen(stubPath);
            ApplicationContext.EventManager.Raise(operationResult.IsOperationSuccessful ? _newOperationSuccessful : _newOperationFailure);
            _isModelOpenedSuccessfully = operationResult.IsOperationSuccessful;

            return operationResult;
        }

        /// <summary>
        /// Falls back to the same temporary default path as New when no file is given.
        /// </summary>
        public override IOperationResult Load(IFileEventArgs fileInfo = null)
        {
            // For this model, the file does not come from outside, but is set locally by default.
            string filePath = fileInfo == null || fileInfo.File == null ? Path.Combine(ApplicationContext.Environment.TemporaryProjectsPath, DefaultFileName) : fileInfo.File.FullName;

            IOperationResult operationResult = InternalOpen(filePath);
            ApplicationContext.EventManager.Raise(operationResult.IsOperationSuccessful ? _loadOperationSuccessful : _loadOperationFailure);
            _isModelOpenedSuccessfully = operationResult.IsOperationSuccessful;

            return operationResult;
        }

        /// <summary>
        /// Always passes a full path, so InternalSave's combine with ProjectFolder leaves it
        /// unchanged. Save raises events but records no state flag.
        /// </summary>
        public override IOperationResult Save(IFileEventArgs fileInfo = null)
        {
            // For this model, the file does not come from outside, but is set locally by default.
            string filePath = fileInfo == null || fileInfo.File == null ? Path.Combine(ApplicationContext.Environment.TemporaryProjectsPath, DefaultFileName) : fileInfo.File.FullName;

            IOperationResult operationResult = InternalSave(filePath);
            ApplicationContext.EventManager.Raise(operationResult.IsOperationSuccessful ? _saveOperationSuccessful : _saveOperationFailure);

            return operationResult;
        }

        /// <summary>
        /// The resolved path is handed to InternalConvert, which succeeds without any work unless
        /// overridden.
        /// </summary>
        public override IOperationResult Convert(IFileEventArgs fileInfo = null)
        {
            string filePath = fileInfo == null || fileInfo.File == null ? Path.Combine(ApplicationContext.Environment.TemporaryProjectsPath, DefaultFileName) : fileInfo.File.FullName;

            IOperationResult operationResult = InternalConvert(filePath);
            ApplicationContext.EventManager.Raise(operationResult.IsOperationSuccessful ? _convertionOperationSuccessful : _convertionOperationFailure);
            _isModelConvertedSuccessfully = operationResult.IsOperationSuccessful;

            return operationResult;
        }

        /// <summary>
        /// The scenario reaches InternalCheck unchanged, including null.
        /// </summary>
        public override IOperationResult Check(IEventArgs checkScenario = null)
        {
            IOperationResult operationResult = InternalCheck(checkScenario);
            ApplicationContext.EventManager.Raise(operationResult.IsOperationSuccessful ? _checkOperationSuccessful : _checkOperationFailure);
            _isModelCheckedSuccessfully = operationResult.IsOperationSuccessful;

            return operationResult;
        }

        /// <summary>
        /// Same pattern as Check, using the generation events and flag.
        /// </summary>
        public override IOperationResult Generate(IEventArgs generateScenario = null)
        {
            IOperationResult operationResult = InternalGenerate(generateScenario);
            ApplicationContext.EventManager.Raise(operationResult.IsOperationSuccessful ? _generationOperationSuccessful : _generationOperationFailure);
            _isModelGeneratedSuccessfully = operationResult.IsOperationSuccessful;

            return operationResult;
        }

        /// <summary>
        /// Always succeeds and raises the close event, even when nothing was open. The state flags
        /// keep their last values.
        /// </summary>
        public override IOperationResult Close()
        {
            LoadedFilePath = null;
            SerializedData = null;
            ApplicationContext.EventManager.Raise(_closeOperationSuccessful);
            return OperationResult.GetGoodOperationResult();
        }

        #endregion IModel Implementation
    }
}
