using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
    /// <summary>
    /// What is stored of one recent item: its name, description, position, pin and metadata (such
    /// as its path).
    /// </summary>
    [Serializable]
    public class RecentItemsSettings
    {
        public string ItemName { get; set; }

        public string ItemDescription { get; set; }

        /// <summary>
        /// Gets or sets the 1-based position of the item in the list.
        /// </summary>
        public int Order { get; set; }

        public bool IsPinned { get; set; }

        public Dictionary<ItemMetadataKey, string> Metadata { get; set; }
    }
}
