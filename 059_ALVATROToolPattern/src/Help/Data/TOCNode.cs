using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ALVATRO.ToolPattern.Help.Data
{
	/// <summary>
	/// A node in the help contents tree; Url stays null for nodes that only group children.
	/// </summary>
	public class TOCNode
	{
		private Collection<TOCNode> nodes = new Collection<TOCNode>();

		/// <summary>
		/// Gets node title.
		/// </summary>
		/// <value>
		/// Node title.
		/// </value>
		public string Title { get; private set; }

		/// <summary>
		/// Gets node URL.
		/// </summary>
		/// <value>
		/// Node URL.
		/// </value>
		public string Url { get; private set; }

		/// <summary>
		/// Inner nodes.
		/// </summary>
		/// <value>
		/// Inner nodes.
		/// </value>
		public Collection<TOCNode> Nodes
		{
			// The collection is live, so callers may add children after construction.
			get { return nodes; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TOCNode"/> class. This node will not have an URL.
		/// </summary>
		/// <param name="title">Node title.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="title"/> is <see langword="null"/> or <see cref="String.Empty"/>.</exception>
		public TOCNode(string title)
		{
			Requires.NotNullOrEmpty(title, "title");

			Title = title;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TOCNode"/> class. This node will endpoint with node <paramref name="url"/>.
		/// </summary>
		/// <param name="title">Node title.</param>
		/// <param name="url">Node URL.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="title"/> or <paramref name="url"/> is <see langword="null"/> or <see cref="String.Empty"/>.</exception>
		public TOCNode(string title, string url)
		{
			Requires.NotNullOrEmpty(title, "title");
			Requires.NotNullOrEmpty(url, "url");

			Title = title;
			Url = url;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TOCNode"/> class. This node will not have an URL.
		/// </summary>
		/// <param name="title">Node title.</param>
		/// <param name="nodes">Inner nodes.</param>
		/// <exception cref="ArgumentNullException"><paramref name="title"/> is <see langword="null"/> or <see cref="String.Empty"/>, or <paramref name="nodes"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="nodes"/> contains <see langword="null"/> elements.</exception>
		public TOCNode(string title, IEnumerable<TOCNode> nodes)
		{
			Requires.NotNullOrEmpty(title, "title");
			Requires.NotNullOrNullElements(nodes, "nodes");

			Title = title;

			foreach (var node in nodes)
			{
				this.nodes.Add(node);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TOCNode"/> class. This node will endpoint with node <paramref name="url"/>.
		/// </summary>
		/// <param name="title">Node title.</param>
		/// <param name="url">Node url.</param>
		/// <param name="nodes">Inner nodes.</param>
		/// <exception cref="ArgumentNullException"><paramref name="title"/> or <paramref name="url"/> is <see langword="null"/> or <see cref="String.Empty"/>, or <paramref name="nodes"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="nodes"/> contains <see langword="null"/> elements.</exception>
		public TOCNode(string title, string url, IEnumerable<TOCNode> nodes): this(title, nodes)
		{
			Requires.NotNullOrEmpty(url, "url");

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
			// Url appears as empty quotes for grouping nodes, for example "[Title = 'Intro', Url =
			// '', InnerNodesCount = 3]".
			return string.Format("[Title = '{0}', Url = '{1}', InnerNodesCount = {2}]", Title, Url, Nodes.Count);
		}
	}
}
