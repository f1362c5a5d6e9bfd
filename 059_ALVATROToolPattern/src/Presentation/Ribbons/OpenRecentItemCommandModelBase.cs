using ALVATRO.ToolPattern.Presentation.Commands;

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Implements base for command model used to open recent items for application menu.
	/// </summary>
	public abstract class OpenRecentItemCommandModelBase: CommandModelBase<RecentItemsSettings>
	{
		/// <summary>
		/// Opens recent item.
		/// </summary>
		/// <param name="settings">Recently openned item settings.</param>
		protected abstract void OpenItem(RecentItemsSettings settings);

		/// <summary>
		/// The item is opened before the base runs, so anything the base does after execution sees
		/// the item already opened.
		/// </summary>
		protected override void OnExecuted(ExecutedEventArgs<RecentItemsSettings> e)
		{
			OpenItem(e.Parameter);
			base.OnExecuted(e);
		}
	}
}
