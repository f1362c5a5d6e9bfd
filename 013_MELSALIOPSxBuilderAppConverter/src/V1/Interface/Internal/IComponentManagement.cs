/*
 * Declares a component lifecycle of init, start, stop and exit steps, each returning a V2
 * operation result; exit takes a promptUser flag that defaults to true.
 */
using V2App = MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal
{
    public interface IComponentManagement
    {
        #region Methods

        V2App.IOperationResult InitComponent(
          string fileName = null
        );

        V2App.IOperationResult StartComponent();

        V2App.IOperationResult StopComponent();

        V2App.IOperationResult ExitComponent(
          bool promptUser = true
        );

        #endregion
    }
}
