/*
 * Holds a status bar item's alignment and sort order as bindable settings. Each setter stores the
 * new value and then calls OnPropertyChanged with the property's name, even when the value is
 * unchanged.
 */
using System.Windows.Controls;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.StatusBars
{
    /// <summary>
    /// Represents metadata for statusbar layouts.
    /// </summary>
    public class StatusBarMetadata : PropertyChangedBase, IStatusBarMetadata
    {
        private StatusBarItemAlignment alignment;
        private int order;

        /// <inheritdoc />
        public StatusBarItemAlignment Alignment
        {
            get { return alignment; }
            set
            {
                alignment = value;
                // The string passed must match the property name exactly, or listeners watching
                // Alignment by name will not react.
                OnPropertyChanged("Alignment");
            }
        }

        /// <inheritdoc />
        public int Order
        {
            get { return order; }
            set
            {
                order = value;
                OnPropertyChanged("Order");
            }
        }
    }
}
