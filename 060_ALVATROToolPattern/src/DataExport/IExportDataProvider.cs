using System.Collections.Generic;

namespace ALVATRO.ToolPattern.DataExport
{
    /// <summary>
    /// Defines methods and properties for a data provider that can be exported.
    /// </summary>
    public interface IExportDataProvider
    {
        /// <summary>
        /// Gets the list of data fields.
        /// </summary>
        ICollection<IDataField> Fields { get; }

        /// <summary>
        /// Gets the list of data records.
        /// </summary>
        IEnumerable<IDataRecord> Records { get; }
    }
}
