#region Using Directives
using System.ComponentModel.Composition;
using ALVATRO.ToolPattern.ComponentModel;

#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Quick access tables element types.
	/// </summary>
	public enum QATItemType
	{
		/// <summary>
		/// Tool.
		/// </summary>
		Tool,

		/// <summary>
		/// Ribbon group.
		/// </summary>
		RibbonGroup
	}
}
