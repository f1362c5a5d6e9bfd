using System;
using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.SelectionTool.Services.Interfaces
{
    /// <summary>
    /// The Selection Tool services: the file, component and screen operations SelectionToolServices answers. The
    /// file operations are declared here once for the two contracts that carry them (IBasicMethods,
    /// IFileProcessingOld).
    /// </summary>
    public interface ISelectionToolServices : IBasicMethods, IFileProcessingOld, IUIPiloting, IComponentManagement, IDisposable
    {
        new IOperationResult New(string cpuReference = null);

        new IOperationResult Open(string fileName = null);

        new IOperationResult Convert(string fileName = null);

        new IOperationResult Save(string fileName = null);
    }
}
