/*
 * Lifecycle commands for a component, each returning an IOperationResult: init, start, stop and
 * exit.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/
    public interface IComponentManagement
    {
        IOperationResult InitComponent(string fileName = null);
        IOperationResult StartComponent();
        IOperationResult StopComponent();
        /// <summary>
        /// promptUser is true when the caller omits it.
        /// </summary>
        IOperationResult ExitComponent(bool promptUser = true);
    }
    /*************************************************/
}
