namespace MELSALIO.Common.CustomControls
{
	/// <summary>
	/// Collapsible Item View Model interface
	/// </summary>
	public interface ICollapsibleItemViewModel
	{
		/// <summary>
		/// Gets or sets a value indicating whether this instance is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
		/// </value>
		bool IsVisible { get; set; }
	}
}
