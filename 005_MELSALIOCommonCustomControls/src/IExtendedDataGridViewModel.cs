namespace MELSALIO.Common.CustomControls
{
	using System.Windows.Input;

	/// <summary>
	/// Provide ToggleRowGroupVisibility
	/// </summary>
	public interface IExtendedDataGridViewModel
	{
		/// <summary>
		/// Gets the toggle row group visibility command.
		/// </summary>
		/// <value>
		/// The toggle row group visibility command.
		/// </value>
		ICommand ToggleRowGroupVisibilityCommand { get; }
	}
}
