using System;

namespace ALVATRO.ToolPattern.Help.Data
{
	/// <summary>
	/// One search hit; CompareTo puts higher ranks first.
	/// </summary>
	public class SearchTopicItem: IComparable<SearchTopicItem>
	{
		/// <summary>
		/// Gets topic title.
		/// </summary>
		/// <value>
		/// Topic title.
		/// </value>
		public string Title { get; private set; }

		/// <summary>
		/// Gets topic URL.
		/// </summary>
		/// <value>
		/// Topic URL.
		/// </value>
		public string Url { get; private set; }

		/// <summary>
		/// Gets search rank.
		/// </summary>
		/// <value>
		/// Search rank.
		/// </value>
		public int Rank { get; private set; }

		/// <summary>
		/// Gets help source name.
		/// </summary>
		/// <value>
		/// Help source name.
		/// </value>
		public string SourceName { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SearchTopicItem"/> class.
		/// </summary>
		/// <param name="sourceName">Help source name.</param>
		/// <param name="title">Search topic title.</param>
		/// <param name="url">Search topic url.</param>
		/// <param name="rank">Search rank.</param>
		public SearchTopicItem(string sourceName, string title, string url, int rank)
		{
			Requires.NotNullOrEmpty(sourceName, "sourceName");
			Requires.NotNullOrEmpty(title, "title");
			Requires.NotNullOrEmpty(url, "url");

			SourceName = sourceName;
			Title = title;
			Url = url;
			Rank = rank;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SearchTopicItem"/> class with search rank default to zero.
		/// </summary>
		/// <param name="sourceName">Help source name.</param>
		/// <param name="title">Search topic title.</param>
		/// <param name="url">Search topic url.</param>
		public SearchTopicItem(string sourceName, string title, string url): this(sourceName, title, url, 0)
		{
		}

		/// <summary>
		/// Compares the current <see cref="SearchTopicItem"/> with another <see cref="SearchTopicItem"/>. The result is used for sorting <see cref="SearchTopicItem"/> instances by search rank in descending order.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// Less than zero if this instance precedes <paramref name="other"/> in the sort order.
		/// Zero if this instance occurs in the same position in the sort order as <paramref name="other"/>.
		/// Greater than zero if this instance follows <paramref name="other"/> in the sort order.
		/// </returns>
		public int CompareTo(SearchTopicItem other)
		{
			return -Rank.CompareTo(other.Rank);
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Diagnostic text only, for example "Title = Setup, Rank = 5".
			return string.Format("Title = {0}, Rank = {1}", Title, Rank);
		}
	}
}
