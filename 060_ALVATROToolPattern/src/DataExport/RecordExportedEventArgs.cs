using System;

namespace ALVATRO.ToolPattern.DataExport
{
    /// <summary>
    /// Аргументы события экспорта записи
    /// </summary>
    public class RecordExportedEventArgs : EventArgs
    {
        /// <summary>
        /// Экспортированная запись
        /// </summary>
        public IDataRecord DataRecord { get; private set; }

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="dataRecord">Экспортированная запись</param>
        public RecordExportedEventArgs(IDataRecord dataRecord)
        {
            // The record is stored as given; a null record is accepted.
            DataRecord = dataRecord;
        }
    }
}
