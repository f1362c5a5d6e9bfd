using System.ComponentModel;

namespace ALVATRO.ToolPattern.DataExport
{
    /// <summary>
    ///     Аргументы события экспорта записи
    /// </summary>
    public class RecordExportingEventArgs : CancelEventArgs
    {
        /// <summary>
        ///     Экспортируемая запись
        /// </summary>
        public IDataRecord DataRecord { get; private set; }

        /// <summary>
        ///     Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="dataRecord">Экспортируемая запись</param>
        public RecordExportingEventArgs(IDataRecord dataRecord)
        {
            // Setting Cancel on these arguments is how a handler asks to skip this record.
            DataRecord = dataRecord;
        }
    }
}
