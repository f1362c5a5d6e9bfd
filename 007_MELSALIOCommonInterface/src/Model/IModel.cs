/*
 * Abstract base for models: a ModelView that must implement every IFileProcessing step and expose
 * a default and a current file name. The generic subclass below adds a typed Data.
 */
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.EventArgs;
using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.Common.Interface.Model
{
    public abstract class IModel : ModelView, IFileProcessing
    {
        public abstract string DefaultFileName { get; }
        public abstract string CurrentFile { get; }
        public virtual IDataModel Data { get; set; }
        public abstract IOperationResult New(IFileEventArgs fileInfo = null);
        public abstract IOperationResult Load(IFileEventArgs fileInfo = null);
        public abstract IOperationResult Convert(IFileEventArgs fileInfo = null);
        public abstract IOperationResult Save(IFileEventArgs fileInfo = null);
        public abstract IOperationResult Generate(IEventArgs generationScenario = null);
        public abstract IOperationResult Check(IEventArgs checkScenario = null);
        public abstract IOperationResult Close();
    }

    public abstract class IModel<TSerializationModelType> : IModel
        where TSerializationModelType : class
    {
        /// <summary>
        /// This declaration hides the base Data rather than overriding it. The property a caller
        /// gets depends on the static type, and as auto-properties the two have separate storage.
        /// </summary>
        public virtual TSerializationModelType Data { get; set; }
    }
}
