#region Using Directives
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Define tab metadata.
	/// </summary>
	public interface IRibbonTabMetadata
	{
		/// <summary>
		/// Gets or sets the order.
		/// </summary>
		/// <value>The order.</value>
		int? Order { get; set; }

		/// <summary>
		/// Gets or sets the context group.
		/// </summary>
		/// <value>The context group.</value>
		string ContextGroup { get; set; }
	}
}
