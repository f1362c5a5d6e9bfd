#region Using Directives


#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Defines interface for item used as list item inside <see cref="IRecentItemsManager"/>.
	/// </summary>
    public interface IRecentItemViewModel
    {
		/// <summary>
		/// Gets or sets the model.
		/// </summary>
		/// <value>The model.</value>
        RecentItemsSettings Model { get; set; }

		/// <summary>
		/// Checks if two items are equal.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>True if items are equal, false otherwise.</returns>
        bool MatchItem(IRecentItemViewModel item);
    }
}
