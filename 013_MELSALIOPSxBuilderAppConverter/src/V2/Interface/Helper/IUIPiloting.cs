using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/

    /// <summary>
    /// IUIPiloting methods for handling the navigation between User Interfaces (Mainly for GProl but used as well for the MainView)
    /// </summary>
    public interface IUIPiloting
    {
        /// <summary>
        /// Aims: Open a specific entry point for this UI
        /// </summary>
        /// <param name="editor">A string defining which entry point to use.</param>
        /// <returns>The operation result corresponding to the command that has been done</returns>
        IOperationResult OpenScreen( string editor = null );
    }

    /*************************************************/
}
