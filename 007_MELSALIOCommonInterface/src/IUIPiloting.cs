/*
 * Opens a screen, optionally naming the editor, and reports the outcome.
 */
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.Common.Interface
{
    public interface IUIPiloting
    {
        IOperationResult OpenScreen(string editor = null);
    }
}
