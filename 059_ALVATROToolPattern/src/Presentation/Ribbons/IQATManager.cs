#region Using Directives
using System.ComponentModel.Composition;
using System.Xaml;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.ExceptionHandling;
using ALVATRO.ToolPattern.Presentation.Controls;
using ALVATRO.ToolPattern.Presentation.RegionAdapters;
using ALVATRO.ToolPattern.Presentation.ViewModels;
#endregion

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
    /// <summary>
    /// Sructure used as Quick access tbales storage.
    /// </summary>
    public interface IQATManager
    {
        /// <summary>
        /// Gets the tracked contents.
        /// </summary>
        ITrackedContentsCollection TrackedContents { get; }

        /// <summary>
        /// Saves the Quick access table.
        /// </summary>
        void Save();

        /// <summary>
        /// Loads the Quick access table.
        /// </summary>
        void Load();

        /// <summary>
        /// Resets the Quick access table.
        /// </summary>
        void Reset();
    }
}
