namespace ALVATRO.Workbench.Shell.Views
{
	using System.Windows;

	/// <summary>
	/// Contains <see cref="ResourceKey"/> values
	/// </summary>
	/// <remarks>
	/// The prefix "RalbeRel" is used to avoid style collision with default Shell styles
	/// </remarks>
	public static class StyleKeys
	{
		/// <summary>
		/// Gets the style key for WindowView interface object.
		/// </summary>
		public const string WindowView = "RalbeRel-WindowView";

		/// <summary>
		/// Gets the style key for WindowView OneTool interface object.
		/// </summary>
		public const string WindowViewOneTool = "RalbeRel-WindowView-OneTool";

		/// <summary>
		/// Gets the style key for WindowView ProjectManager interface object.
		/// </summary>
		public const string WindowViewProjectManager = "RalbeRel-WindowView-ProjectManager";

		/// <summary>
		/// Gets the style key for WindowView Strip interface object.
		/// </summary>
		public const string WindowViewStrip = "RalbeRel-WindowView-Strip";

		/// <summary>
		/// Gets the style key for ToolView interface object.
		/// </summary>
		public const string ToolView = "RalbeRel-ToolView";

		/// <summary>
		/// Gets the style key for ToolView objet's MainRegion.
		/// </summary>
		public const string ToolViewMainRegion = "RalbeRel-ToolView-MainRegion";

		/// <summary>
		/// Gets the style key for ToolView objet's MenuRegion.
		/// </summary>
		public const string ToolViewMenuRegion = "RalbeRel-ToolView-MenuRegion";

		/// <summary>
		/// Gets the style key for ToolView objet's NotificationRegion.
		/// </summary>
		public const string ToolViewNotificationRegion = "RalbeRel-ToolView-NotificationRegion";
	}
}
