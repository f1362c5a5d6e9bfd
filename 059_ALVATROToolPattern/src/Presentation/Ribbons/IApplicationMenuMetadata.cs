#region Using Directives
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Describes application menu location metadata.
	/// </summary>
	public interface IApplicationMenuMetadata
	{
		/// <summary>
		/// Gets or sets the type of the item.
		/// </summary>
		/// <value>The type of the item.</value>
		ApplicationMenuItemType ItemType { get; set; }

		/// <summary>
		/// Gets or sets the order.
		/// </summary>
		/// <value>The order.</value>
		int? Order { get; set; }
	}
}
