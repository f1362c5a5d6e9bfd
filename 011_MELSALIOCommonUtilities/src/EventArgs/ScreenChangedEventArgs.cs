#region Using Directives

using MELSALIO.Common.Interface.EventArgs;

#endregion

namespace MELSALIO.Common.Utilities.EventArgs
{
    /// <summary>
    /// Screen arguments.
    /// </summary>
    public class ScreenChangedEventArgs : System.EventArgs, IScreenChangedEventArgs
    {
        /// <summary>
        /// Leaves ScreenName null.
        /// </summary>
        public ScreenChangedEventArgs()
        {
        }

        public ScreenChangedEventArgs(string screenName)
        {
            ScreenName = screenName;
        }

        /// <summary>
        /// Gets or sets the name of the screen.
        /// </summary>
        /// <value>
        /// The name of the screen encountered as parameters.
        /// </value>
        public string ScreenName { get; set; }
    }
}
