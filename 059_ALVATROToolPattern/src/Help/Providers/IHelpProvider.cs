#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern.Help.Data;

#endregion

namespace ALVATRO.ToolPattern.Help.Providers
{
	/// <summary>
	/// Defines members used by help manager to retrieve help content.
	/// </summary>
    public interface IHelpProvider : IHelpSource, IDisposable
    {
        /// <summary>
        /// Gets the available cultures.
        /// </summary>
        /// <param name="whereCondition">The where condition.</param>
        /// <returns>Enumerable collection of available cultures.</returns>
        IEnumerable<System.Globalization.CultureInfo> GetAvailiableCultures(Func<System.Globalization.CultureInfo, bool> whereCondition);
        
        /// <summary>
        /// Gets the table of contents.
        /// </summary>
        /// <param name="whereCondition">The where condition.</param>
        /// <returns>Enumerable collection of TOC nodes.</returns>
		IEnumerable<TOCNode> GetTableOfContents(Func<TOCNode, bool> whereCondition);

        /// <summary>
        /// Gets the index entries.
        /// </summary>
        /// <param name="whereCondition">The where condition.</param>
        /// <returns>Enumerable collection of index entries.</returns>
		IEnumerable<IndexEntry> GetIndex(Func<IndexEntry, bool> whereCondition);

        /// <summary>
        /// Finds items matching the search criteria.
        /// </summary>
        /// <param name="words">The words.</param>
        /// <returns>Enumerable collection of topic items.</returns>
        IEnumerable<SearchTopicItem> FindItems(string words);

        /// <summary>
        /// Finds the context.
        /// </summary>
        /// <param name="key">The context key.</param>
        /// <returns>URL.</returns>
        UrlLink FindContextUrl(string key);
	}
}
