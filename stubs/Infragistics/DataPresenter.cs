// Stand-in for the Infragistics WPF controls (outside library), written for this project:
// the data grid, its records and their presenters. XamDataGrid is a WPF DataGrid whose rows are
// DataRecordPresenters; its selected rows are given as records.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>A grid of data items, shown as a WPF <see cref="DataGrid"/>.</summary>
    public class XamDataGrid : DataGrid
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DataRecordPresenter();
        }
    }

    /// <summary>A row of a <see cref="XamDataGrid"/>.</summary>
    public abstract class Record
    {
    }

    /// <summary>A row bound to one data item.</summary>
    public class DataRecord : Record
    {
        public DataRecord(object dataItem)
        {
            DataItem = dataItem;
        }

        /// <summary>Gets the data item the row shows.</summary>
        public object DataItem { get; private set; }
    }

    /// <summary>The records selected in a grid, in selection order.</summary>
    public class SelectedRecordCollection : ReadOnlyCollection<Record>
    {
        public SelectedRecordCollection(IList<Record> records)
            : base(records)
        {
        }
    }

    /// <summary>The element that presents one record of a <see cref="XamDataGrid"/>.</summary>
    public class DataRecordPresenter : DataGridRow
    {
        /// <summary>Gets whether the presenter shows header content.</summary>
        public bool HasHeaderContent
        {
            get { return Header != null; }
        }
    }
}
