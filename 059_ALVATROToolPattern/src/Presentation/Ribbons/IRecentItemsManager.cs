#region Using Directives
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Specialized;

#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
    /// <summary>
    /// Defines contract for recent items manager.
    /// </summary>
    public interface IRecentItemsManager : IEnumerable<IRecentItemViewModel>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the max items count.
        /// </summary>
        /// <value>The max items count.</value>
        int MaxItemsCount { get; set; }

		/// <summary>
		/// Gets the category.
		/// </summary>
		string Category { get; }

		/// <summary>
		/// Gets the type id.
		/// </summary>
		string TypeId { get; }

        /// <summary>
        /// Adds the item.
        /// </summary>
        void AddItem(RecentItemsSettings item);
		/// <summary>
		/// Adds the item.
		/// </summary>
		void AddItem(RecentItemsSettings item, bool forceOrder);

        /// <summary>
        /// Clears the recent items.
        /// </summary>
        void ClearRecentItems();
    }
}
