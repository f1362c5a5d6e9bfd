#region Using Directives
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Defines interface used as Ribbon bar location metadata.
	/// </summary>
	public interface IRibbonBarMetadata
	{
		/// <summary>
		/// Gets or sets the name of the tab.
		/// </summary>
		/// <value>The name of the tab.</value>
		string TabName { get; set; }

		/// <summary>
		/// Gets or sets the order.
		/// </summary>
		/// <value>The order.</value>
		int? Order { get; set; }
	}
}
