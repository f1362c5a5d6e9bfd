/*
 * Base for models stored as a single XML file. Each public operation picks a working file path,
 * calls an overridable Internal step, raises a success or failure event through the application
 * event manager and records the outcome in a flag. Opening and saving use XmlSerializer on the
 * data type, while convert, check and generate succeed by default. Loaded data and its path are
 * shared state that Close clears, and opening while data is loaded closes first. Saved files carry
 * a version string and a hash of their own content.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model
{
	public abstract class ModelBase<TSerializationModelType> : IModel<TSerializationModelType> where TSerializationModelType :class, IDataModel
	{
		#region Fields

		/// <summary>
		/// Display duration for failure events; success events use 1 and are not displayed.
		/// </summary>
		private const int ErrorDuration = 7;

		private readonly IEvent _newOperationSuccessful;
		private readonly IEvent _loadOperationSuccessful;
		private readonly IEvent _closeOperationSuccessful;
		private readonly IEvent _saveOperationSuccessful;
		private readonly IEvent _generationOperationSuccessful;
		private readonly IEvent _checkOperationSuccessful;
		private readonly IEvent _convertionOperationSuccessful;

		private readonly IEvent _newOperationFailure;
		private readonly IEvent _loadOperationFailure;
		private readonly IEvent _saveOperationFailure;
		private readonly IEvent _generationOperationFailure;
		private readonly IEvent _checkOperationFailure;
		private readonly IEvent _convertionOperationFailure;

		/// <summary>
		/// Outcome of the last New or Load, Generate, Check and Convert call; Save and Close leave
		/// them unchanged.
		/// </summary>
		private bool _isModelOpenedSuccessfully;
		private bool _isModelGeneratedSuccessfully;
		private bool _isModelCheckedSuccessfully;
		private bool _isModelConvertedSuccessfully;

		/// <summary>
		/// Type given to XmlSerializer; a null value makes open and save fail early.
		/// </summary>
		protected Type SerializerType = typeof(TSerializationModelType);

		/// <summary>
		/// Currently loaded data; null means nothing is open, which Close restores.
		/// </summary>
		protected TSerializationModelType SerializedData = null;

		protected string LoadedFilePath = null;

		private Version _version;
		private int _currentMajorVersion = 1;
		private int _currentMinorVersion = 0;

		#endregion Fields

		#region Constructors

		protected ModelBase()
		{
			_isModelOpenedSuccessfully = false;
			_isModelGeneratedSuccessfully = false;
			_isModelCheckedSuccessfully = false;
			_isModelConvertedSuccessfully = false;

			_newOperationSuccessful = new Event.Event { Message = Translations_EN.NEW_OK_MESSAGE, IsDisplayed = false, ClassName = GetType().Name, Duration = 1 };
			_loadOperationSuccessful = new Event.Event { Message = Translations_EN.LOAD_OK_MESSAGE, IsDisplayed = false, ClassName = GetType().Name, Duration = 1 };
			_closeOperationSuccessful = new Event.Event { Message = Translations_EN.CLOSE_OK_MESSAGE, IsDisplayed = false, ClassName = GetType().Name, Duration = 1 };
			_saveOperationSuccessful = new Event.Event { Message = Translations_EN.SAVE_OK_MESSAGE, IsDisplayed = false, ClassName = GetType().Name, Duration = 1 };
			_generationOperationSuccessful = new Event.Event { Message = Translations_EN.GENERATION_OK_MESSAGE, IsDisplayed = false, ClassName = GetType().Name, Duration = 1 };
			_checkOperationSuccessful = new Event.Event { Message = Translations_EN.CHECK_OK_MESSAGE, IsDisplayed = false, ClassName = GetType().Name, Duration = 1 };
			_convertionOperationSuccessful = new Event.Event { Message = Translations_EN.CONVERSION_OK_MESSAGE, IsDisplayed = false, ClassName = GetType().Name, Duration = 1 };

			// IsValid receives the status method itself rather than its value, so the flag is read
			// whenever that delegate is invoked instead of staying false as at construction.
			_newOperationFailure = new Event.Event { Message = Translations_EN.NEW_ERROR_MESSAGE, IsDisplayed = true, ClassName = GetType().Name, Duration = ErrorDuration, IsValid = IsModelOpenedSuccessfully };
			_loadOperationFailure = new Event.Event { Message = Translations_EN.LOAD_ERROR_MESSAGE, IsDisplayed = true, ClassName = GetType().Name, Duration = ErrorDuration, IsValid = IsModelOpenedSuccessfully };
			_saveOperationFailure = new Event.Event { Message = Translations_EN.SAVE_ERROR_MESSAGE, IsDisplayed = true, ClassName = GetType().Name, Duration = ErrorDuration, IsValid = IsModelOpenedSuccessfully };
			_generationOperationFailure = new Event.Event { Message = Translations_EN.GENERATION_ERROR_MESSAGE, IsDisplayed = true, ClassName = GetType().Name, Duration = ErrorDuration, IsValid = IsModelGeneratedSuccessfully };
			_checkOperationFailure = new Event.Event { Message = Translations_EN.CHECK_ERROR_MESSAGE, IsDisplayed = true, ClassName = GetType().Name, Duration = ErrorDuration, IsValid = IsModelCheckedSuccessfully };
			_convertionOperationFailure = new Event.Event { Message = Translations_EN.CONVERSION_ERROR_MESSAGE, IsDisplayed = true, ClassName = GetType().Name, Duration = ErrorDuration, IsValid = IsModelConvertedSuccessfully };
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Overrides the typed Data of IModel&lt;T&gt; onto SerializedData; the untyped Data of
		/// IModel keeps its own separate field.
		/// </summary>
		public override TSerializationModelType Data { get { return SerializedData; } set { SerializedData = value; } }

		public override string CurrentFile => LoadedFilePath;

		/// <summary>
		/// Hash held in the data, as written by the last save or read from the file; empty when
		/// nothing is loaded.
		/// </summary>
		public string FileHash => Data == null ? string.Empty : Data.FileHash;

		public string CurrentVersion
		{
			get
			{
				// Built from the major and minor numbers on first read and reused afterwards; the
				// defaults 1 and 0 give "1.0".
				if (_version == null)
				{
					_version = new Version(CurrentMajorVersion, CurrentMinorVersion);
				}

				return _version.ToString();
			}

			set
			{
				// Parses text such as "2.3" into Major 2 and Minor 3 and copies them into the
				// number properties; System.Version throws on malformed text.
				_version = new Version(value);
				CurrentMajorVersion = _version.Major;
				CurrentMinorVersion = _version.Minor;
			}
		}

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

		#endregion Properties

		#region Methods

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
		/// Deserializes fileName into SerializedData; each failure returns a bad result with its
		/// own error code, and LoadedFilePath is set only after a non-null result.
		/// </summary>
		protected virtual IOperationResult InternalOpen(string fileName = null)
		{
			if (fileName == null)
			{
				return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
			}

			if (!File.Exists(fileName))
			{
				ApplicationContext.Logger.Error($"Cannot load file: {fileName}");
				return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_FILE_NOT_FOUND);
			}

			if (SerializerType == null)
			{
				ApplicationContext.Logger.Error($"No serializer defined to load file: {fileName}");
				return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_NO_SERIALIZER_DEFINED);
			}

			// Closing clears data and path and raises the close event, so a failure from here on
			// leaves nothing loaded.
			if (SerializedData != null)
			{
				Close();
			}

			try
			{
				var serializer = new XmlSerializer(SerializerType);

				using (var xmlReader = XmlReader.Create(fileName))
				{
					SerializedData = (TSerializationModelType)serializer.Deserialize(xmlReader);
				}

				if (SerializedData == null)
				{
					ApplicationContext.Logger.Error($"Could not deserialize file: {fileName}");
					return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
				}

				LoadedFilePath = fileName;
			}

			catch (Exception exception)
			{
				// Only the inner exception is logged; closing drops any partly read state.
				ApplicationContext.Logger.Error($"An exception occuring while deserializing file: {fileName}.{exception.InnerException}");
				Close();
				return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_DESERIALIZE);
			}

			ApplicationContext.Logger.Debug($"File loaded: {fileName}");
			return OperationResult.GetGoodOperationResult();
		}

		/// <summary>
		/// Serializes twice: first with FileHash cleared to compute the hash, then with that hash
		/// embedded, and only the second result is written. The stored hash therefore covers the
		/// file as it reads with an empty FileHash.
		/// </summary>
		protected virtual IOperationResult InternalSave(string fileName = null)
		{
			// Path.Combine returns a rooted fileName unchanged, so the full path from Save is
			// kept, while a relative name lands in the project folder.
			if (fileName != null)
			{
				fileName = Path.Combine( ApplicationContext.Environment.ProjectFolder, fileName);
			}
			else
			{
				// Save always passes a path, so this fallback is reached only when a derived class
				// calls with null.
				fileName = LoadedFilePath ?? Path.Combine(ApplicationContext.Environment.ProjectFolder, DefaultFileName);
			}

			if (SerializerType == null)
			{
				ApplicationContext.Logger.Error($"No serializer defined to load file: {fileName}");
				return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_NO_SERIALIZER_DEFINED);
			}

			if (SerializedData == null)
			{
				ApplicationContext.Logger.Error($"No data to be saved in file: {fileName}");
				return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_SERIALIZE);
			}

			try
			{
				var serializer = new XmlSerializer(SerializerType);
				var memoryStream = new MemoryStream();

				// Clearing first keeps the hash independent of any earlier hash; the version is
				// stamped on every save.
				SerializedData.FileHash = "";
				SerializedData.Version = CurrentVersion;

				using (var xmlWriter = XmlWriter.Create(memoryStream, new XmlWriterSettings { Indent = true }))
				{
					serializer.Serialize(xmlWriter, SerializedData);
				}

				memoryStream.Flush();
				memoryStream.Position = 0;
				SerializedData.FileHash = HashFile.Hash(memoryStream);
				// Rewound before hashing, then emptied so the second serialization leaves no bytes
				// of the first behind it.
				memoryStream.SetLength(0);
				memoryStream.Capacity = 0;

				using (var xmlWriter = XmlWriter.Create(memoryStream, new XmlWriterSettings { Indent = true }))
				{
					serializer.Serialize(xmlWriter, SerializedData);
				}

				// FileMode.Create replaces any existing file; the disk is written only after both
				// serializations succeed.
				using (var fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				{
					memoryStream.WriteTo(fileStream);
				}
			}

			catch (Exception exception)
			{
				ApplicationContext.Logger.Error($"An exception occuring while serializing file: {fileName}. {exception.InnerException}");
				return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_CANNOT_SERIALIZE);
			}

			ApplicationContext.Logger.Debug($"File saved: {fileName} / File hash: {SerializedData.FileHash}");
			return OperationResult.GetGoodOperationResult();
		}

		/// <summary>
		/// Default convert, check and generate steps succeed without doing anything.
		/// </summary>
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

		/// <summary>
		/// Copies the template from the resources folder over the working copy, then opens the
		/// copy. If the template is missing, whatever is already at the working path is opened, and
		/// a missing file gives file-not-found.
		/// </summary>
		public override IOperationResult New(IFileEventArgs fileInfo = null)
		{
			var fullFileName = Path.Combine(ApplicationContext.Environment.ResourcesPath, DefaultFileName);
			// The working path is the caller's file, or DefaultFileName in the temporary projects
			// folder; Load, Save and Convert use the same rule.
			var workingCopyFullFileName = fileInfo?.File != null ? fileInfo.File.FullName : Path.Combine(ApplicationContext.Environment.TemporaryProjectsPath, DefaultFileName);

			if (File.Exists(fullFileName))
				File.Copy(fullFileName, workingCopyFullFileName, true);
			var result = InternalOpen(workingCopyFullFileName);

			ApplicationContext.EventManager.Raise(result.IsOperationSuccessful ? _newOperationSuccessful : _newOperationFailure);

			_isModelOpenedSuccessfully = result.IsOperationSuccessful;
			return result;
		}

		public override IOperationResult Load(IFileEventArgs fileInfo = null)
		{
			var workingCopyFullFileName = fileInfo?.File != null ? fileInfo.File.FullName : Path.Combine(ApplicationContext.Environment.TemporaryProjectsPath, DefaultFileName);
			var result = InternalOpen(workingCopyFullFileName);

			ApplicationContext.EventManager.Raise(result.IsOperationSuccessful ? _loadOperationSuccessful : _loadOperationFailure);

			_isModelOpenedSuccessfully = result.IsOperationSuccessful;
			return result;
		}

		public override IOperationResult Save(IFileEventArgs fileInfo = null)
		{
			var workingCopyFullFileName = fileInfo?.File != null ? fileInfo.File.FullName : Path.Combine(ApplicationContext.Environment.TemporaryProjectsPath, DefaultFileName);
			var result = InternalSave(workingCopyFullFileName);

			ApplicationContext.EventManager.Raise(result.IsOperationSuccessful ? _saveOperationSuccessful : _saveOperationFailure);

			return result;
		}

		public override IOperationResult Convert(IFileEventArgs fileInfo = null)
		{
			var workingCopyFullFileName = fileInfo?.File != null ? fileInfo.File.FullName : Path.Combine(ApplicationContext.Environment.TemporaryProjectsPath, DefaultFileName);
			var result = InternalConvert(workingCopyFullFileName);

			ApplicationContext.EventManager.Raise(result.IsOperationSuccessful ? _convertionOperationSuccessful : _convertionOperationFailure);

			_isModelConvertedSuccessfully = result.IsOperationSuccessful;
			return result;
		}

		/// <summary>
		/// The scenario goes straight to the overridable step, and the outcome is stored in the
		/// check flag.
		/// </summary>
		public override IOperationResult Check(IEventArgs checkScenario = null)
		{
			var result = InternalCheck(checkScenario);

			ApplicationContext.EventManager.Raise(result.IsOperationSuccessful ? _checkOperationSuccessful : _checkOperationFailure);

			_isModelCheckedSuccessfully = result.IsOperationSuccessful;
			return result;
		}

		public override IOperationResult Generate(IEventArgs generateScenario = null)
		{
			var result = InternalGenerate(generateScenario);

			ApplicationContext.EventManager.Raise(result.IsOperationSuccessful ? _generationOperationSuccessful : _generationOperationFailure);

			_isModelGeneratedSuccessfully = result.IsOperationSuccessful;
			return result;
		}

		/// <summary>
		/// Drops data and path without saving, raises the close event and always reports success;
		/// the status flags are left as they were.
		/// </summary>
		public override IOperationResult Close()
		{
			LoadedFilePath = null;
			SerializedData = null;

			ApplicationContext.EventManager.Raise(_closeOperationSuccessful);

			return OperationResult.GetGoodOperationResult();
		}

		#endregion Methods
	}
}
