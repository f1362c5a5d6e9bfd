using MELSALIO.Common.Interface;

namespace MELSALIO.PSxBuilder.Interface.External
{
    /// <summary>
    /// Screen controller contract used by the supervisor.
    /// </summary>
    public interface ISingleScreenControllerSimplifiedInterface : IViewModelProperties
    {
        /// <summary>
        /// Gets whether the current object is initialized
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// When false, the user cannot navigate to the screen.
        /// </summary>
        bool IsAccessible { get; set; }

        bool IsVisible { get; set; }

        /// <summary>
        /// Provides consistency check when moving to another screen
        /// </summary>
        bool OnPutFocus();

        /// <summary>
        /// Provides consistency check when leaving the current screen
        /// </summary>
        bool OnLeaveFocus();

        /// <summary>
        /// Forces the screen to update its internal model on the basis of the UI
        /// </summary>
        void UpdateModel();

        /// <summary>
        /// Runs the screen's main action.
        /// </summary>
        void Execute();
    }
}
