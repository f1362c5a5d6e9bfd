using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
	/// <summary>
	/// Class to use as EventArgs when a request for navigation occurs.
	/// </summary>
	public class NavigationRequestedEventArgs : System.EventArgs, INavigationRequestedEventArgs
	{
		private readonly string _TargetViewModelName;

		/// <summary>
		/// Creates a new NavigationRequestedEventArgs with the specified arguments.
		/// </summary>
		/// <param name="targetViewModelName">
		/// The name of the view-model to navigate to, 
		/// or "Parent" to navigate to the parent view-model.
		/// </param>
		public NavigationRequestedEventArgs(string targetViewModelName)
		{
			// Any string is accepted; "Parent" refers to the parent view-model.
			_TargetViewModelName = targetViewModelName;
		}

		/// <summary>
		/// Returns the name of the view-model to navigate to, 
		/// or "Parent" for the parent view-model.
		/// </summary>
		public string TargetViewModelName
		{
			get { return _TargetViewModelName; }
		}
	}
}
