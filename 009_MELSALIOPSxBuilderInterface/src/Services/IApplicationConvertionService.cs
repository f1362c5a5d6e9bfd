/*
 * Converts from a directory passed as event arguments and returns an IOperationResult.
 */
using System;

using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.Interface.Services
{
    public interface IApplicationConvertionService
    {
        IOperationResult Convert(IDirectoryEventArgs inputDirectoryPath);
    }
}
