using System.ComponentModel;

namespace ALVATRO.GraphicalToolbox.EventLogGrid
{
    /// <summary>
    /// Field sorting Model
    /// </summary>
    public class FieldSortingDescription
    {
        /// <summary>
        /// Field name found in the UI
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Sort Direction
        /// </summary>
        public ListSortDirection SortDirection { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FieldSortingDescription()
        {
        }
    }
}
