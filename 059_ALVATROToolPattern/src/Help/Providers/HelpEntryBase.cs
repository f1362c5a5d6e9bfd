using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Help.Providers
{
	/// <summary>
	/// Base for a help entry: start topic, target type name and free-form extra properties.
	/// </summary>
	public abstract class HelpEntryBase
	{
		/// <summary>
		/// Gets location of help entry (could be URL or any other location).
		/// </summary>
		/// <value>
		/// Location of help entry.
		/// </value>
		public string StartTopicUrl { get; private set; }

		/// <summary>
		/// Gets help entry type name.
		/// </summary>
		/// <value>
		/// Help entry type name.
		/// </value>
		public string TargetType { get; private set; }

		/// <summary>
		/// Gets help entry extra properties.
		/// </summary>
		/// <value>
		/// Help entry extra properties.
		/// </value>
		public Dictionary<string, string> ExtraProperties { get; private set; }

		/// <summary>
		/// Start topic and target type must be non-empty; the extra-property dictionary is kept as
		/// given, not copied.
		/// </summary>
		public HelpEntryBase(string startTopic, string targetType, Dictionary<string, string> extraProperties)
		{
			Requires.NotNullOrEmpty(startTopic, "startTopic");
			Requires.NotNullOrEmpty(targetType, "targetType");
			Requires.NotNull(extraProperties, "extraProperties");

			this.StartTopicUrl = startTopic;
			this.TargetType = targetType;
			this.ExtraProperties = extraProperties;
		}
	}
}
