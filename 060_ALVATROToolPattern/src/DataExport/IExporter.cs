using System;
using System.IO;

namespace ALVATRO.ToolPattern.DataExport
{
    /// <summary>
    /// Defines methods end properties for an data exporter.
    /// </summary>
    public interface IExporter
    {
        /// <summary>
        /// Occurs before the export is started.
        /// </summary>
        event EventHandler Exporting;

        /// <summary>
        /// Occurs before the export of a record is started.
        /// </summary>
        event EventHandler<RecordExportingEventArgs> RecordExporting;

        /// <summary>
        /// Occurs after the export of a record is finished.
        /// </summary>
        event EventHandler<RecordExportedEventArgs> RecordExported;

        /// <summary>
        /// Occurs after the export is finished.
        /// </summary>
        event EventHandler Exported;

        /// <summary>
        /// Exports the specifed data to the specified file path.
        /// </summary>
        void Export(IExportDataProvider dataProvider, string filePath);

        /// <summary>
        /// Exports the specifed data to the specified stream.
        /// </summary>
        void Export(IExportDataProvider dataProvider, Stream stream);
    }

    /// <summary>
    /// Adds exporter-specific settings of type TSettings on top of the events and export methods of
    /// IExporter.
    /// </summary>
    public interface IExporter<TSettings> : IExporter
    {
        /// <summary>
        /// Gets the settings for the exporter.
        /// </summary>
        TSettings Settings { get; }
    }
}
