using MELSALIO.Common.Interface.Application;

namespace MELSALIO.Common.Interface
{
    /// <summary>
    /// The basic project commands of a component (its implementers' "IBasicMethods Members"); the
    /// same signatures as IFileProcessingOld, so one implementation serves both.
    /// </summary>
    public interface IBasicMethods
    {
        IOperationResult New(string fileName = null);

        IOperationResult Open(string fileName = null);

        IOperationResult Convert(string fileName = null);

        IOperationResult Save(string fileName = null);
    }
}
