/*
 * Abstract contracts for a document model. The non-generic class fixes a file workflow of new,
 * load, convert, save, generate, check and close, each returning an IOperationResult, plus a
 * default file name and the current file path. The generic class adds a typed Data property that
 * hides the untyped one and uses its own field, so the value seen depends on the reference type
 * used.
 */
using System;
using ALVATRO.ToolPattern.Presentation.Data;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model
{
	public abstract class IModel : ModelView, IFileProcessing
	{
		private IDataModel _viewData;

		#region Properties

		public abstract string DefaultFileName { get; }

		public abstract string CurrentFile { get; }

		public virtual IDataModel Data { get { return _viewData; } set { _viewData = value; } }

		#endregion Properties

		#region Methods

		public abstract IOperationResult New(IFileEventArgs fileInfo = null);

		public abstract IOperationResult Load(IFileEventArgs fileInfo = null);

		public abstract IOperationResult Convert(IFileEventArgs fileInfo = null);

		public abstract IOperationResult Save(IFileEventArgs fileInfo = null);

		public abstract IOperationResult Generate(IEventArgs generationScenario = null);

		public abstract IOperationResult Check(IEventArgs checkScenario = null);

		public abstract IOperationResult Close();

		#endregion Methods
	}

	public abstract class IModel<TSerializationModelType> : IModel where TSerializationModelType : class
	{
		private TSerializationModelType _serializedData;

		public new virtual TSerializationModelType Data { get { return _serializedData; } set { _serializedData = value; } }
	}
}
