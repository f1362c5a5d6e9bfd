#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using ALVATRO.ToolPattern.Help.Configuration;
using ALVATRO.ToolPattern.Help.Data;
using ALVATRO.ToolPattern.Help.Providers;

#endregion

namespace ALVATRO.ToolPattern.Help
{
    /// <summary>
    /// Interface for the help manager.
	/// Defines members that allow access to the sources.
    /// </summary>
	public interface IHelpManager
	{
        /// <summary>
        /// Gets or sets the default culture.
        /// </summary>
        /// <value>The default culture.</value>
        CultureInfo DefaultCulture { get; set; }

        /// <summary>
        /// Provides read-only access to the help source.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Help source.</returns>
        IHelpSource this[string key] { get; }

        /// <summary>
        /// Provides support for the Help in the RIA interaction. Help context key is used as
        /// an identifier of the requested help page.
        /// </summary>
        /// <param name="sourceKey">The source key.</param>
        /// <param name="key">The key.</param>
        UrlLink FindContextUrl(string sourceKey, string key);

        /// <summary>
        /// Provides support for the Help in the RIA interaction. Help context key is used as
        /// an identifier of the requested help page.
        /// </summary>
        /// <param name="helpSource">The help source.</param>
        /// <param name="key">The key.</param>
        UrlLink FindContextUrl(IHelpSource helpSource, string key);

        /// <summary>
        /// Gets the default topic URL.
        /// </summary>
        /// <param name="sourceKey">The source key.</param>
        /// <returns>URL.</returns>
        string GetDefaultTopicUrl(string sourceKey);

        /// <summary>
        /// Gets the default topic URL.
        /// </summary>
        /// <param name="helpSource">The help source.</param>
        /// <returns>URL.</returns>
        string GetDefaultTopicUrl(IHelpSource helpSource);

	    /// <summary>
	    /// Gets all sources.
	    /// </summary>
	    IEnumerable<IHelpSource> Sources { get; }

        /// <summary>
        /// Gets available cultures from all regsitered sources.
        /// </summary>
        /// <param name="whereCondition">The where condition.</param>
        /// <returns>Enumerable collection of cultures.</returns>
        IEnumerable<CultureInfo> GetAvailiableCultures(Func<CultureInfo, bool> whereCondition);

        /// <summary>
        /// Gets available cultures from all regsitered sources.
        /// </summary>
        /// <param name="sourceWhereCondition">The source where condition.</param>
        /// <param name="cultureWhereCondition">The culture where condition.</param>
        /// <returns>Enumerable collection of cultures.</returns>
        IEnumerable<CultureInfo> GetAvailiableCultures(Func<IHelpProvider, bool> sourceWhereCondition, Func<CultureInfo, bool> cultureWhereCondition);

        /// <summary>
        /// Gets the table of contents from all providers.
        /// </summary>
        /// <param name="whereCondition">The where condition.</param>
        /// <returns>Enumerable collection of table nodes.</returns>
        IEnumerable<TOCNode> GetTableOfContents(Func<TOCNode, bool> whereCondition);

        /// <summary>
        /// Gets the table of contents from all providers for specific source.
        /// </summary>
        /// <param name="sourceWhereCondition">The source where condition.</param>
        /// <param name="nodeWhereCondition">The node where condition.</param>
        /// <returns>Enumerable collection of table nodes.</returns>
        IEnumerable<TOCNode> GetTableOfContents(Func<IHelpProvider, bool> sourceWhereCondition, Func<TOCNode, bool> nodeWhereCondition);

        /// <summary>
        /// Gets the index content from all providers.
        /// </summary>
        /// <param name="whereCondition">The where condition.</param>
        /// <returns>Enumerable collection of index entrys.</returns>
        IEnumerable<IndexEntry> GetIndex(Func<IndexEntry, bool> whereCondition);

        /// <summary>
        /// Gets the index content from all providers.
        /// </summary>
        /// <param name="sourceWhereCondition">The source where condition.</param>
        /// <param name="nodeWhereCondition">The node where condition.</param>
        /// <returns>Enumerable collection of index entrys.</returns>
        IEnumerable<IndexEntry> GetIndex(Func<IHelpProvider, bool> sourceWhereCondition, Func<IndexEntry, bool> nodeWhereCondition);

        /// <summary>
        /// Full-text search in all providers.
        /// </summary>
        /// <param name="whereCondition">The where condition.</param>
        /// <param name="words">The words.</param>
        /// <returns>Enumerable collection of search topic items.</returns>
        IEnumerable<SearchTopicItem> FindItems(Func<IHelpProvider, bool> whereCondition, string words);
        /// <summary>
        /// Finds the items.
        /// </summary>
        /// <param name="words">The words to find.</param>
        /// <returns>Enumerable collection of search topic items.</returns>
	    IEnumerable<SearchTopicItem> FindItems(string words);

        /// <summary>
        /// Occurs when registered help sources are changed or localized.
        /// </summary>
        event EventHandler<EventArgs> HelpChanged;
	}
}
