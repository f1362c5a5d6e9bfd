using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ALVATRO.ToolPattern.Help.Data
{
	/// <summary>
	/// Represents an entry in help source keywords index.
	/// </summary>
	public class IndexEntry: IEquatable<IndexEntry>, ICloneable
	{
		private Collection<IndexEntry> entries = new Collection<IndexEntry>();
		private Collection<UrlLink> links = new Collection<UrlLink>();

		/// <summary>
		/// Gets text to show for index entry.
		/// </summary>
		/// <value>
		/// Text to show for index entry.
		/// </value>
		public string Title { get; private set; }

		/// <summary>
		/// Gets entries in help source keywords index.
		/// </summary>
		/// <value>
		/// Entries in help source keywords index.
		/// </value>
		public Collection<IndexEntry> Entries
		{
			get { return entries; }
		}

		/// <summary>
		/// Gets links to help topics from help source keywords index.
		/// </summary>
		/// <value>
		/// Links to help topics from help source keywords index.
		/// </value>
		public Collection<UrlLink> Links
		{
			get { return links; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IndexEntry"/> class.
		/// </summary>
		/// <param name="title">The text to show for the index entry.</param>
		/// <exception cref="ArgumentNullException"><paramref name="title"/> is <see langword="null"/> or <see cref="String.Empty"/>.</exception>
		public IndexEntry(string title)
		{
			Requires.NotNullOrEmpty(title, "title");

			Title = title;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IndexEntry"/> class.
		/// </summary>
		/// <param name="title">The text to show for the index entry.</param>
		/// <param name="nodes">Sub entries.</param>
		/// <exception cref="ArgumentNullException"><paramref name="title"/> is <see langword="null"/> or <see cref="String.Empty"/>, or <paramref name="nodes"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="nodes"/> contains <see langword="null"/> elements.</exception>
		public IndexEntry(string title, IEnumerable<IndexEntry> nodes)
			: this(title)
		{
			// Checks run before any child is added, so a null element leaves the entry without
			// children.
			Requires.NotNullOrNullElements(nodes, "nodes");

			foreach (IndexEntry indexEntry in nodes)
			{
				entries.Add(indexEntry);
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Diagnostic text only, for example "[Title = 'Print', EntriesCount = '2', LinksCount
			// = '1']".
			return string.Format("[Title = '{0}', EntriesCount = '{1}', LinksCount = '{2}']", Title, Entries.Count(), Links.Count());
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>True if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.</returns>
		public bool Equals(IndexEntry other)
		{
			if (other == null)
				return false;
			return Title == other.Title;
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			IndexEntry clone = new IndexEntry(Title);
			foreach (IndexEntry indexEntry in entries)
			{
				clone.entries.Add((IndexEntry)indexEntry.Clone());
			}
			foreach (UrlLink link in links)
			{
				clone.links.Add(link);
			}
			return clone;
		}

		#endregion
	}
}
