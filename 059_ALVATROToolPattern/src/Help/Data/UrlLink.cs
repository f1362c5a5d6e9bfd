using System;

namespace ALVATRO.ToolPattern.Help.Data
{
	/// <summary>
	/// A titled link to a help topic; equality looks only at Title.
	/// </summary>
	public class UrlLink: IEquatable<UrlLink>, ICloneable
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
		/// Initializes a new instance of the <see cref="UrlLink"/> class.
		/// </summary>
		/// <param name="title">Index entry title.</param>
		/// <param name="url">Index entry URL.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="title"/> or <paramref name="url"/> is <see langword="null"/> or <see cref="String.Empty"/>.</exception>
		public UrlLink(string title, string url)
		{
			Requires.NotNullOrEmpty(title, "title");
			Requires.NotNullOrEmpty(url, "url");

			Title = title;
			Url = url;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return string.Format("[Title = '{0}', URL = '{1}']", Title, Url);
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
			return new UrlLink(Title, Url);
		}

		#endregion

		#region IEquatable<UrlLink> Members

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>True if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.</returns>
		public bool Equals(UrlLink other)
		{
			if (other == null)
				return false;
			return Title == other.Title;
		}

		#endregion
	}
}
