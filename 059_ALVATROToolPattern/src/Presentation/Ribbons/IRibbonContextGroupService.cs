#region Using Directives
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using ALVATRO.ToolPattern.ComponentModel;


#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Defines members used for tab context groups management.
	/// </summary>
	public interface IRibbonContextGroupService
	{
		/// <summary>
		/// Makes group available for user.
		/// </summary>
		/// <param name="groupKey">The group key.</param>
		void Enable(string groupKey);

		/// <summary>
		/// Makes group available and sets its tab index.
		/// </summary>
		/// <param name="groupKey">The group key.</param>
		/// <param name="activateFirstTab">If set to <c>true</c> first tab is active tab.</param>
		void Enable(string groupKey, bool activateFirstTab);

		/// <summary>
		/// Makes group available and sets its tab index.
		/// </summary>
		/// <param name="groupKey">The group key.</param>
		/// <param name="activeTabIndex">Index of the active tab.</param>
		void Enable(string groupKey, int activeTabIndex);

		/// <summary>
		/// Makes group unavailable but registered.
		/// </summary>
		/// <param name="groupKey">The group key.</param>
		void Disable(string groupKey);
	}
}
