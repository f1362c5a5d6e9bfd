#region Using Directives
using System.ComponentModel.Composition;
using ALVATRO.ToolPattern.ComponentModel;

#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Member types inside application menu.
	/// </summary>
	public enum ApplicationMenuItemType
	{
		/// <summary>
		/// Other.
		/// </summary>
		Item,
		/// <summary>
		/// Application menu item.
		/// </summary>
		ApplicationItem
    }
}
