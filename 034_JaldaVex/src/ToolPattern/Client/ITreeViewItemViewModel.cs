using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace JaldaVex.ToolPattern.Client
{
    /// <summary>
    /// Contract for a view model shown as one node in a tree view.
    /// </summary>
    public interface ITreeViewItemViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets child items of this instance.
        /// </summary>
        /// <value>The child items of this instance.</value>
        ObservableCollection<ITreeViewItemViewModel> Children { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded. This results in the expansion of the parent to show all the nested items.
        /// </summary>
        /// <value><c>true</c> if this instance is expanded; otherwise, <c>false</c>.</value>
        Boolean IsExpanded
        {
            // Changes are announced through PropertyChanged.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        Boolean IsSelected
        {
            // Changes are announced through PropertyChanged.
            get;
            set;
        }

        /// <summary>
        /// Gets the parent of this instance.
        /// </summary>
        /// <value>The parent of this instance.</value>
        /// <remarks>When overriding make sure that property change raises in Parent setter</remarks>
        ITreeViewItemViewModel Parent { get; }
    }
}
