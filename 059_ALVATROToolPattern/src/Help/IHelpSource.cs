#region Using Directives

using System.Globalization;
using System.Linq;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Help.Providers;

#endregion

namespace ALVATRO.ToolPattern.Help
{
	/// <summary>
	/// Defines members required from every help source.
	/// </summary>
    public interface IHelpSource
    {
		/// <summary>
		/// Gets the name of the help source. It is culture specific property.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets the key of the source.
		/// </summary>
		string Key { get; }

		/// <summary>
		/// Gets or sets the current culture.
		/// </summary>
		CultureInfo CurrentCulture { get; set; }

	    /// <summary>
	    /// Gets the physical location of the source content. It may be a directory, archive, web address etc.
	    /// </summary>
	    string Location { get; }

        /// <summary>
        /// Gets the entry info.
        /// </summary>
        /// <value>The entry info.</value>
        HelpEntryBase EntryInfo { get; }
    }
}
