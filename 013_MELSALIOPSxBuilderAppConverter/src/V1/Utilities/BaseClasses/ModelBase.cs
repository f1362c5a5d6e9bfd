/*
 * Provides the shared open, save, convert, check, generate and close workflow for a model whose
 * data is an XML-serialized object of the type parameter. Each public command first runs its
 * Internal step and hands that result to RaiseEventWhenNecessary. That method stores it as the
 * command's last result and, on success, runs the matching post-processing hook and merges the
 * hook's issues. Names given to Open and Save are resolved against the shared Environment's
 * project folder. The loaded object and its path stay in SerializedData and LoadedFilePath until
 * Close clears them. Opening an older file version calls Convert, which reuses the data just
 * loaded when the resolved paths match.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Resources;
using System.IO;
using System.Xml;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using System.Runtime.Versioning;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses
{
    /// <summary>
    /// Subclasses supply the concrete data type and may override the Internal steps and
    /// post-processing hooks. The public commands fix the order: internal step, result recorded,
    /// then the hook only on success.
    /// </summary>
    public abstract class ModelBase<SerializationModelType>
        : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal.IModel<SerializationModelType> where SerializationModelType : DataModelBase
    {
        #region Attributes
        /// <summary>
        /// Static, so it is shared by every instance of the same closed generic type and reassigned
        /// from ApplicationContext each time one is constructed.
        /// </summary>
        static public IEnvironment Environment { get; set; }
        /// <summary>
        /// Each Last...CommandResult field is written through the ref parameter of
        /// RaiseEventWhenNecessary. It holds the result of the most recent call of that command,
        /// including any post-processing issues merged into it.
        /// </summary>
        private IOperationResult LastNewCommandResult = null;
        private IOperationResult LastOpenCommandResult = null;
        private IOperationResult LastCloseCommandResult = null;
        private IOperationResult LastSaveCommandResult = null;
        private IOperationResult LastConvertCommandResult = null;
        private IOperationResult LastCheckCommandResult = null;
        private IOperationResult LastGenerateCommandResult = null;

        /// <summary>
        /// typeof never yields null, so the null checks in InternalOpen and InternalSave can only
        /// fail when a subclass assigns null here.
        /// </summary>
        protected Type SerializerType = typeof(SerializationModelType);
        /// <summary>
        /// Null means nothing is loaded. InternalOpen closes first when it is set, and InternalSave
        /// refuses to write when it is null.
        /// </summary>
        protected SerializationModelType SerializedData = null;
        /// <summary>
        /// Full path of the last successfully deserialized file. InternalSave reuses it when called
        /// without a name, and Convert compares against it to decide whether to reopen.
        /// </summary>
        protected string LoadedFilePath = null;

        /// <summary>
        /// Read once when the closed generic type is initialized, so all instances of that type
        /// write to the same logger.
        /// </summary>
        protected static ILogger log = ApplicationContext.Logger;
        #endregion Attributes

        #region Constructors
        public ModelBase()
        {
            Environment = ApplicationContext.Environment;
        }
        #endregion

        #region Specialized Constructors
        #endregion

        #region Properties
        /// <summary>
        /// Setting Data directly leaves LoadedFilePath as it is, so a later Save without a name
        /// still targets the file that was loaded.
        /// </summary>
        public override SerializationModelType Data
        {
            get
            {
                return SerializedData;
            }
            set
            {
                SerializedData = value;
            }
        }

        public override string CurrentFile
        {
            get
            {
                return LoadedFilePath;
            }
        }

        /// <summary>
        /// Version string stamped into every saved file and compared against each opened one;
        /// subclasses override it to move the model to a newer format.
        /// </summary>
        public virtual string CURRENT_VERSION { get { return Constants.XML_VERSION_01_00; } }
        public int CURRENT_MAJOR_VERSION { get { return MajorVersion(this.CURRENT_VERSION); } }
        public int CURRENT_MINOR_VERSION { get { return MinorVersion(this.CURRENT_VERSION); } }

        /// <summary>
        /// Parses the part before the first dot; the loop always returns on its first pass because
        /// Split on a non-null string yields at least one token. For "2.5" it returns 2. A
        /// non-numeric first part such as "x.5" returns 0, since TryParse sets the out value to 0
        /// on failure, and a null version returns 1.
        /// </summary>
        static private int MajorVersion(string version)
        {
            if (version != null)
            {
                try
                {
                    string[] tokens = version.Split(new char[] { '.' });

                    // get the first numeric value only
                    foreach (string token in tokens)
                    {
                        int val = 1;
                        int.TryParse(token, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val);
                        return val;
                    }
                }
                catch
                {
                    log.Error("Cannot convert major version !");
                }
            }
            return 1;
        }

        /// <summary>
        /// Only a version with exactly one dot yields a parsed minor number: "2.5" gives 5, while
        /// "2", "2.5.1" or null give 1, and a non-numeric second part gives 0.
        /// </summary>
        static private int MinorVersion(string version)
        {
            if (version != null)
            {
                try
                {
                    string[] tokens = version.Split(new char[] { '.' });
                    if (tokens.Length == 2)
                    {
                        int val = 1;
                        int.TryParse(tokens[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val);
                        return val;
                    }
                }
                catch
                {
                    log.Error("Cannot convert major version !");
                }
            }
            return 1;
        }
        #endregion Properties

        #region methods

        /// <summary>
        /// The caller's argument list runs the Internal step before this method is entered, so
        /// CurrentOperationResult is already final here. The post-processing hook runs only when
        /// that result is successful, and a failing hook turns the whole result into a failure.
        /// Only the hook's issues are raised here, not those of the Internal step.
        /// </summary>
        IOperationResult RaiseEventWhenNecessary(ErrorEnum TypeOnError, ErrorEnum TypeOnWarning,
                                                         string MessageOnError, string MessageOnWarning,
                                                         ref IOperationResult SavedCommandResult,
                                                         IOperationResult CurrentOperationResult,
                                                         Func<IOperationResult> PostProcessingCommand)
        {
            SavedCommandResult = CurrentOperationResult;

            if (SavedCommandResult.IsOperationSuccessful)
            {
                IOperationResult PostProcessingResult = PostProcessingCommand();

                // The bitwise AND keeps the result successful only if both the command and its
                // post-processing succeeded.
                SavedCommandResult.IsOperationSuccessful &= PostProcessingResult.IsOperationSuccessful;

                // concatenate events
                if (PostProcessingResult.IssueList != null)
                {
                    SavedCommandResult.IssueList.AddRange(PostProcessingResult.IssueList);
                    // Each hook issue is raised after being appended, so the recorded result and
                    // the raised events contain the same entries.
                    foreach (IEvent Evt in PostProcessingResult.IssueList) Evt.Raise();
                }
            }
            return SavedCommandResult;
        }

        #region User interface API
        /// <summary>
        /// A null name means the model's DefaultFileName, and any given name is treated as relative
        /// to the project folder. Checks run in order: the file exists, the serializer is set, then
        /// any current data is closed before reading.
        /// </summary>
        protected virtual IOperationResult   InternalOpen(string fileName = null)
        {
            // Find file path and name
            if (fileName == null)
            {
                fileName = Path.Combine(ModelBase<SerializationModelType>.Environment.ProjectFolder, DefaultFileName);

            }
            else
                fileName = Path.Combine(Environment.ProjectFolder, fileName);

            // test if file exist
            if (!File.Exists(fileName))
            {
                log.Error("Cannot load file: " + fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_FILE_NOT_FOUND);
            }

            // test if serializer avaliable
            if (SerializerType == null)
            {
                log.Error("No serializer defined to load file: " + fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_NO_SERIALIZER_DEFINED);
            }

            // Close if needed
            if (SerializedData != null)
            {
                // Close clears the path and data and runs the close post-processing, so a failed
                // read below leaves the model empty rather than still holding the previous file.
                Close();
            }

            // read data
            try
            {
                XmlSerializer ser = new XmlSerializer(SerializerType);

                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fileName))
                {
                    // The cast throws if the XML root maps to another type; that exception is
                    // caught below and reported as a deserialization error.
                    SerializedData = (SerializationModelType)ser.Deserialize(reader);
                }

                // A null result returns before LoadedFilePath is set, so no path is recorded for
                // data that was never loaded.
                if (SerializedData == null)
                {
                    log.Error("Could not deserialize file: " + fileName);
                    return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
                }

                // Set before the version check, so Convert below sees this file as the loaded one
                // when its combined path matches and works on the data just read instead of
                // opening it again.
                LoadedFilePath = fileName;

                // check the version
                if (SerializedData.Version != CURRENT_VERSION)
                {
                    // A newer major or minor version still loads, but the result carries
                    // ERROR_FILE_VERSION_TOO_HIGH as a warning and no conversion is attempted.
                    // With a current version 1.0, file 2.0 hits this branch and file 1.3 the next
                    // one.
                    if (MajorVersion(SerializedData.Version) > CURRENT_MAJOR_VERSION)
                    {
                        log.Warning("File major version is too high for file: " + fileName);
                        return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_FILE_VERSION_TOO_HIGH);
                    }
                    else if (MajorVersion(SerializedData.Version) == CURRENT_MAJOR_VERSION && MinorVersion(SerializedData.Version) > CURRENT_MINOR_VERSION)
                    {
                        log.Warning("File minor version is too high for file: " + fileName);
                        return OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_FILE_VERSION_TOO_HIGH);
                    }
                    else if (MajorVersion(SerializedData.Version) < CURRENT_MAJOR_VERSION || (MajorVersion(SerializedData.Version) == CURRENT_MAJOR_VERSION && MinorVersion(SerializedData.Version) < CURRENT_MINOR_VERSION))
                    {
                        log.Warning("File version is too low. Trying to convert file: " + fileName);
                        MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application.IOperationResult convresult = Convert(fileName);
                        IOperationResult ReturnVal = OperationResult.GetGoodOperationResultWithWarnings(ErrorEnum.ERROR_FILE_VERSION_TOO_LOW);

                        if (convresult.IssueList != null && convresult.IssueList.Count != 0) ReturnVal.IssueList.AddRange(convresult.IssueList);
                        return ReturnVal;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure while reading, casting or converting lands here, and the model is
                // closed so no partial data or path is left behind.
                log.Error("An exception occuring while deserializing file: " + fileName + "." + exc.InnerException);

                Close();
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
            }

            log.Debug("File loaded: " + fileName);
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// A null name saves back to the loaded file, or to DefaultFileName in the project folder
        /// when nothing is loaded. A given name is taken relative to the project folder.
        /// </summary>
        protected virtual IOperationResult InternalSave(string fileName = null)
        {
            // Find file path and name
            if (fileName == null)
            {
                if (LoadedFilePath == null)
                    fileName = Path.Combine(ModelBase<SerializationModelType>.Environment.ProjectFolder, DefaultFileName);
                else
                {
                    fileName = LoadedFilePath;
                }
            }
            else
                fileName = Path.Combine(ModelBase<SerializationModelType>.Environment.ProjectFolder, fileName);

            // test if serializer avaliable
            if (SerializerType == null)
            {
                log.Error("No serializer defined to load file: " + fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_NO_SERIALIZER_DEFINED);
            }

            // test if there is data that can be serialized
            if (SerializedData == null)
            {
                log.Error("No data to be saved in file: " + fileName);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_SERIALIZE);
            }

            try
            {
                XmlSerializer ser = new XmlSerializer(SerializerType);

                using (MemoryStream ms = new MemoryStream())
                {
                    // The hash is computed over the document with an empty FileHash and the
                    // current version stamped in, so checking it means blanking FileHash the same
                    // way before hashing. Saving also raises Version to CURRENT_VERSION for files
                    // opened at an older version.
                    SerializedData.FileHash = "";
                    SerializedData.Version = CURRENT_VERSION;
                    using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(ms, new XmlWriterSettings { Indent = true }))
                    {
                        ser.Serialize(writer, SerializedData);
                    }
                    ms.Flush();
                    // Rewinding lets the hash cover the whole first serialization from its first
                    // byte.
                    ms.Position = 0;
                    SerializedData.FileHash = HashFile.Hash(ms);

                    // Truncating to zero also pulls the position back to the start, so the second
                    // serialization replaces the first copy instead of being appended after it.
                    // Setting Capacity to 0 frees the old buffer.
                    ms.SetLength(0);
                    ms.Capacity = 0;

                    // "fix" hash with new hash of empty hash
                    using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(ms, new XmlWriterSettings { Indent = true }))
                    {
                        // The second pass writes the same data with the hash now filled in, and
                        // this is the content that reaches disk.
                        ser.Serialize(writer, SerializedData);
                    }
                    // The file is opened only after both passes succeed, so a serialization
                    // exception leaves the existing file untouched. FileMode.Create truncates the
                    // file when it already exists.
                    using (FileStream file = new FileStream(fileName, FileMode.Create, System.IO.FileAccess.Write))
                        ms.WriteTo(file);
                }
                log.Debug("File saved: " + fileName + " / File hash: " + SerializedData.FileHash);
                return OperationResult.GetGoodOperationResult();

            }
            catch (Exception exc)
            {
                log.Error("An exception occuring while serializing file: " + fileName + ". " + exc.InnerException);
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_SERIALIZE);
            }
        }

        /// <summary>
        /// Unless overridden, Convert, Generate and Check fail with the WARNING_AT_CONVERSION code,
        /// so their post-processing hooks do not run.
        /// </summary>
        protected virtual IOperationResult InternalConvert(string fileName = null)
        {
            return OperationResult.GetBadOperationResult(ErrorEnum.WARNING_AT_CONVERSION);
        }

        protected virtual IOperationResult InternalGenerate(string generationScenario = null)
        {
            return OperationResult.GetBadOperationResult(ErrorEnum.WARNING_AT_CONVERSION);
        }

        protected virtual IOperationResult InternalCheck(string checkScenario = null)
        {
            return OperationResult.GetBadOperationResult(ErrorEnum.WARNING_AT_CONVERSION);
        }

        /// <summary>
        /// Each hook runs only after its command's Internal step succeeded. An override's issues
        /// are raised, and its failure makes the whole command fail.
        /// </summary>
        protected virtual IOperationResult NewPostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }
        protected virtual IOperationResult OpenPostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }
        protected virtual IOperationResult ConvertPostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }
        protected virtual IOperationResult SavePostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }
        protected virtual IOperationResult ClosePostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }
        protected virtual IOperationResult GeneratePostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }
        protected virtual IOperationResult CheckPostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }

        protected virtual IOperationResult InitPostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }
        protected virtual IOperationResult StartPostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }
        protected virtual IOperationResult StopPostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }

        protected virtual IOperationResult ExitPostProcessing()
        {
            // Do nothing in general
            return OperationResult.GetGoodOperationResult();
        }

        #endregion

        #region Model interface API
        /// <summary>
        /// Reads an existing file through InternalOpen exactly as Open does, differing only in the
        /// hook it runs and the result slot it records into.
        /// </summary>
        public override IOperationResult New(string fileName = null)
        {
            return RaiseEventWhenNecessary(ErrorEnum.ERROR_AT_NEW, ErrorEnum.WARNING_AT_NEW,
                                                                   Translations_EN.SE_PSxSizer_NEW_ERROR_MESSAGE,
                                                                   Translations_EN.SE_PSxSizer_NEW_WARNING_MESSAGE,
                                                                   ref LastNewCommandResult,
                                                                   InternalOpen(fileName),
                                                                   NewPostProcessing);
        }

        public override IOperationResult Open(string fileName = null)
        {
            return RaiseEventWhenNecessary(ErrorEnum.ERROR_AT_OPEN, ErrorEnum.WARNING_AT_OPEN,
                                                                    Translations_EN.SE_PSxSizer_LOAD_ERROR_MESSAGE,
                                                                    Translations_EN.SE_PSxSizer_LOAD_WARNING_MESSAGE,
                                                                    ref LastOpenCommandResult,
                                                                    InternalOpen(fileName),
                                                                    OpenPostProcessing);
        }

        /// <summary>
        /// Opens the requested file first unless it is already loaded; a null name stands for the
        /// default file in the project folder, as in InternalOpen.
        /// </summary>
        public override IOperationResult Convert(string fileName = null)
        {
            // open the file first when it is not the one already loaded
            string requestedPath = Path.Combine(Environment.ProjectFolder, fileName ?? DefaultFileName);
            // Reopens when the resolved path differs from the loaded one or nothing is loaded. A
            // failed open is returned as is, and LastConvertCommandResult is not updated.
            if (requestedPath != LoadedFilePath || SerializedData == null)
            {
                IOperationResult OpenResult = Open(fileName);
                if (!OpenResult.IsOperationSuccessful)
                    return OpenResult;
            }

            // InternalConvert receives the original, unresolved name rather than requestedPath.
            return RaiseEventWhenNecessary(ErrorEnum.ERROR_AT_CONVERSION, ErrorEnum.WARNING_AT_CONVERSION,
                                                                           Translations_EN.SE_PSxSizer_CONVERSION_ERROR_MESSAGE,
                                                                           Translations_EN.SE_PSxSizer_CONVERSION_WARNING_MESSAGE,
                                                                           ref LastConvertCommandResult,
                                                                           InternalConvert(fileName),
                                                                           ConvertPostProcessing);
        }

        /// <summary>
        /// Save post-processing runs only once the file has been written to disk.
        /// </summary>
        public override IOperationResult Save(string fileName = null)
        {
            return RaiseEventWhenNecessary(ErrorEnum.ERROR_AT_SAVE, ErrorEnum.WARNING_AT_SAVE,
                                                                    Translations_EN.SE_PSxSizer_SAVE_ERROR_MESSAGE,
                                                                    Translations_EN.SE_PSxSizer_SAVE_WARNING_MESSAGE,
                                                                    ref LastSaveCommandResult,
                                                                    InternalSave(fileName),
                                                                    SavePostProcessing);
        }

        /// <summary>
        /// Generate and Check pass their scenario string straight to the Internal step; nothing
        /// here requires a file to be loaded first.
        /// </summary>
        public override IOperationResult Generate(string generationScenario = null)
        {
            return RaiseEventWhenNecessary(ErrorEnum.ERROR_AT_GENERATION, ErrorEnum.WARNING_AT_GENERATION,
                                                                          Translations_EN.SE_PSxSizer_GENERATION_ERROR_MESSAGE,
                                                                          Translations_EN.SE_PSxSizer_GENERATION_WARNING_MESSAGE,
                                                                          ref LastGenerateCommandResult,
                                                                          InternalGenerate(generationScenario),
                                                                          GeneratePostProcessing);
        }

        public override IOperationResult Check(string checkScenario = null)
        {
            return RaiseEventWhenNecessary(ErrorEnum.ERROR_AT_CHECK, ErrorEnum.WARNING_AT_CHECK,
                                                                     Translations_EN.SE_PSxSizer_CHECK_ERROR_MESSAGE,
                                                                     Translations_EN.SE_PSxSizer_CHECK_WARNING_MESSAGE,
                                                                     ref LastCheckCommandResult,
                                                                     InternalCheck(checkScenario),
                                                                     CheckPostProcessing);

        }
        /// <summary>
        /// State is cleared before the result is built, and a good result is always passed in, so
        /// ClosePostProcessing runs on every call, even when nothing was loaded.
        /// </summary>
        public override IOperationResult Close()
        {
            // clear everything
            LoadedFilePath = null;
            SerializedData = null;

            return RaiseEventWhenNecessary(ErrorEnum.ERROR_AT_CLOSE, ErrorEnum.WARNING_AT_CLOSE,
                                                                     Translations_EN.SE_PSxSizer_CLOSE_ERROR_MESSAGE,
                                                                     Translations_EN.SE_PSxSizer_CLOSE_WARNING_MESSAGE,
                                                                     ref LastCloseCommandResult,
                                                                     OperationResult.GetGoodOperationResult(),
                                                                     ClosePostProcessing);
        }
        #endregion

        #region Event Mechanism
        /*                                                            Model                       View                                                                        
         * RaiseEvent                                                   No                          Yes
         * ProcessEvent (from Model) under which configuration ?        NA                          Yes = Synchronous
         * Can RaiseEvent determine the type of event ?                 Yes                         NA
         * Warnings                                                     RaiseEvent ?                RaiseEvent
         * What event (TF) are expected ?                               NA                          Errors, OneRunExhausted, OneRunSuccessful, RunExhausted, 
         * Events received to list                                      NA                          Ok, OneRunExhausted, OneRunSuccessful
         * Source toString()                                            NA                          Yes
         * Model toString()                                             NA                          Model structure
         */
        public override void RaiseEvent(IEvent theEvent)
        {
            // No event per layer definition
        }

        /// <summary>
        /// Returns false for every subscriber, as UnSubscribe does, so callers can tell that no
        /// registration took place.
        /// </summary>
        public override bool Subscribe(IEventSubscriber subscriber)
        {
            // No event per layer definition
            return false;
        }

        public override bool UnSubscribe(IEventSubscriber subscriber)
        {
            // No event per layer definition
            return false;
        }
        #endregion
        #endregion
    }
}
