namespace ALVATRO.ToolPattern.Presentation.Docking
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Controls;

    /// <summary>
    /// Where a docked view goes inside its side: a path of split groups, written
    /// "Orientation[index]" and separated by '/', e.g. "Vertical[0]/Horizontal[1]", optionally
    /// ended by a plain "[index]", the tab position in the pane reached.
    /// </summary>
    public class DockingPath
    {
        public DockingPath(string path)
        {
            Requires.NotNull(path, "path");

            List<Part> parts = new List<Part>();
            foreach (string segment in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string text = segment.Trim();
                int open = text.IndexOf('[');
                if (open < 0 || !text.EndsWith("]", StringComparison.Ordinal))
                {
                    throw new FormatException(path);
                }

                int index = int.Parse(text.Substring(open + 1, text.Length - open - 2), NumberStyles.Integer, CultureInfo.InvariantCulture);
                if (open == 0)
                {
                    GroupIndex = index;
                }
                else
                {
                    Orientation orientation = (Orientation)Enum.Parse(typeof(Orientation), text.Substring(0, open), true);
                    parts.Add(new Part(orientation, index));
                }
            }

            Parts = parts.ToArray();
        }

        /// <summary>
        /// Gets the split groups of the path, from the outermost.
        /// </summary>
        public Part[] Parts { get; private set; }

        /// <summary>
        /// Gets the tab position in the pane the path reaches, or null.
        /// </summary>
        public int? GroupIndex { get; private set; }

        /// <summary>
        /// One split group of a path: its orientation and the index of the child to go into.
        /// </summary>
        public class Part
        {
            public Part(Orientation orientation, int index)
            {
                Orientation = orientation;
                Index = index;
            }

            public Orientation Orientation { get; private set; }

            public int Index { get; private set; }
        }
    }
}
