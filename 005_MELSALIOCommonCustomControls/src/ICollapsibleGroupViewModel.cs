namespace MELSALIO.Common.CustomControls
{
	/// <summary>
	/// Interface for Group Collapse implementation
	/// </summary>
	public interface ICollapsibleGroupViewModel
	{
		/// <summary>
		/// Gets or sets a value indicating whether this instance is collapsed.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is collapsed; otherwise, <c>false</c>.
		/// </value>
		bool IsCollapsed { get; set; }
	}
}
