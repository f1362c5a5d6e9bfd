/*
 * Two contracts for the file steps of a component, each call returning an IOperationResult.
 * IFileProcessing takes typed event arguments. IFileProcessingOld takes plain file names and uses
 * Open where the newer contract uses Load.
 */
using MELSALIO.Common.Interface.EventArgs;

namespace MELSALIO.Common.Interface.Application
{
    public interface IFileProcessing
    {
        /// <summary>
        /// Every parameter here defaults to null, so callers may omit it, and the implementer
        /// decides what a call without a file does.
        /// </summary>
        IOperationResult New(IFileEventArgs fileInfo = null);

        IOperationResult Load(IFileEventArgs fileInfo = null);

        IOperationResult Convert(IFileEventArgs fileInfo = null);

        IOperationResult Save(IFileEventArgs fileInfo = null);

        IOperationResult Generate(IEventArgs generationScenario = null);

        IOperationResult Check(IEventArgs checkScenario = null);

        IOperationResult Close();
    }

    public interface IFileProcessingOld
    {
        IOperationResult New(string fileName = null);

        IOperationResult Open(string fileName = null);

        IOperationResult Convert(string fileName = null);

        IOperationResult Save(string fileName = null);

        IOperationResult Generate(string generationScenario = null);

        IOperationResult Check(string checkScenario = null);

        IOperationResult Close();
    }
}
