/*
 * Abstract base for a document model carrying a typed data model payload. It combines file
 * lifecycle operations, each reporting an IOperationResult, with the hooks an event publisher
 * needs.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal
{
    public abstract class IModel<TSerializationModelType> : IFileProcessing, IEventPublisher where TSerializationModelType: IDataModel
    {
        public abstract string DefaultFileName { get; }
        /// <summary>
        /// Typed payload; DataModelWithSettings reads it to fill its Settings and Data fields.
        /// </summary>
        public abstract TSerializationModelType Data { get; set; }
        public abstract string CurrentFile { get; }
        //
        // File's Operations
        //
        public abstract IOperationResult New(string fileName = null);
        public abstract IOperationResult Open(string fileName = null);
        public abstract IOperationResult Convert(string fileName = null);
        public abstract IOperationResult Save(string fileName = null);
        public abstract IOperationResult Generate(string generationScenario = null);
        public abstract IOperationResult Check(string checkScenario= null);
        public abstract IOperationResult Close();
      
       
        // Methods to hook to the event system.
        public abstract string EventPublisherName { get; }
        public abstract void RaiseEvent(IEvent theEvent);
        
        /// <summary>
        /// Subscribe and UnSubscribe report success only as a bool; what counts as failure is up to
        /// each implementation.
        /// </summary>
        public abstract bool Subscribe(IEventSubscriber subscriber);
        public abstract bool UnSubscribe(IEventSubscriber subscriber);
    }
}
