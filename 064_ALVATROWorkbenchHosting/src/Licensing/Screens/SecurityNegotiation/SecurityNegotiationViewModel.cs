/*
 * Dialog view model with two commands: Change asks the controller to change the date, and Cancel
 * raises Closed.
 */
using System;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.SecurityNegotiation
{
	public class SecurityNegotiationViewModel : ViewModel<ISecurityNegotiationController>, IDialogViewModel
	{
		public event EventHandler Closed;

		public SecurityNegotiationViewModel(ISecurityNegotiationController controller) : base(controller) => Initialize();

		protected override void InitializeComponent()
		{
			base.InitializeComponent();
			Commands.Add("Change", CommandModelFactory.Create<object>(OnChange));
			Commands.Add("Cancel", CommandModelFactory.Create<object>(OnCancel));
		}

		private void OnCancel(object sender, ExecutedEventArgs<object> e) => OnClosed();

		private void OnChange(object sender, ExecutedEventArgs<object> e) => Controller.ChangeDate();

		/// <summary>
		/// Raises Closed and returns true in every case, so Close and the Cancel command end the
		/// dialog the same way.
		/// </summary>
		public bool Close()
		{
			OnClosed();
			return true;
		}

		private void OnClosed() => ALVATRO.ToolPattern.Event.Raise(Closed, this);
	}
}
