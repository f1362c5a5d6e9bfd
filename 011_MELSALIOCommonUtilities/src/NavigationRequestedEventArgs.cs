using System;
using MELSALIO.Common.Interface.Helper;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// EventArgs to be raised when requesting navigation
    /// from a ViewModel to its parent ViewModel.
    /// </summary>
    public class NavigationRequestedEventArgs : System.EventArgs, INavigationRequestedEventArgs
    {
        #region Properties (1)

        /// <summary>
        /// Set only in the constructor, so the value is fixed for the life of the args.
        /// </summary>
        private string _TargetViewModelName;
        /// <summary>
        /// The name of the ViewModel to be displayed.
        /// </summary>
        public string TargetViewModelName
        {
            get
            {
                return _TargetViewModelName;
            }
        }

        #endregion // Properties

        #region Constructors (1)

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="targetViewModelName">
        /// The name of the ViewModel to be displayed.
        /// </param>
        public NavigationRequestedEventArgs(string targetViewModelName)
        {
            this._TargetViewModelName = targetViewModelName;
        }

        #endregion // Constructors
    }
}
