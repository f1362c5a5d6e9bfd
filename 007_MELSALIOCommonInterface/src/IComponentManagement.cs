/*
 * Component lifecycle calls (init, start, stop and exit), each returning an IOperationResult.
 * ExitComponent has promptUser default to true.
 */
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.Common.Interface
{
    public interface IComponentManagement
    {
        IOperationResult InitComponent(string fileName = null);

        IOperationResult StartComponent();

        IOperationResult StopComponent();

        IOperationResult ExitComponent(bool promptUser = true);
    }
}
