/*
 * Holds a status bar panel's sort order. The setter stores any value without comparing it to the
 * old one, then calls OnPropertyChanged with "Order".
 */
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.StatusBars
{
    /// <summary>
    /// Represents metadata for statusbar panels layouts.
    /// </summary>
    public class StatusPanelMetadata : PropertyChangedBase, IStatusPanelMetadata
    {
        private int order;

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
