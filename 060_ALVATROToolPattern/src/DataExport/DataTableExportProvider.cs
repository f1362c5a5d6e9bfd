/*
 * Adapts a DataTable for export. Fields are captured once from the columns at construction, using
 * each column name as both name and header, with no format. Records are produced lazily, one
 * wrapper per row, with database nulls turned into null.
 */
using System.Collections.Generic;
using System.Data;
namespace ALVATRO.ToolPattern.DataExport
{
	public class DataTableExportProvider :ALVATRO.ToolPattern.DataExport.IExportDataProvider
	{
		internal class DataColumnAdapter : ALVATRO.ToolPattern.DataExport.IDataField
		{
			public string Name
			{
				get;
				private set;
			}
			public string Header
			{
				get;
				private set;
			}
			public string Format
			{
				get;
				private set;
			}
			public DataColumnAdapter(System.Data.DataColumn dataColumn)
			{
				this.Name = dataColumn.ColumnName;
				this.Header = dataColumn.ColumnName;
				this.Format = null;
			}
		}
		internal class DataRowAdapter : ALVATRO.ToolPattern.DataExport.IDataRecord
		{
			private readonly System.Data.DataRow dataRow;
			public object this[string key]
			{
				get
				{
					// DBNull becomes null here, so CsvExporter writes an empty cell instead of
					// formatting DBNull.
					if (!this.dataRow.IsNull(key))
					{
						return this.dataRow[key];
					}
					return null;
				}
			}
			public DataRowAdapter(System.Data.DataRow dataRow)
			{
				this.dataRow = dataRow;
			}
		}
		private readonly System.Data.DataTable dataTable;
		private System.Collections.Generic.List<ALVATRO.ToolPattern.DataExport.IDataField> fields;
		public System.Collections.Generic.ICollection<ALVATRO.ToolPattern.DataExport.IDataField> Fields
		{
			get
			{
				return this.fields;
			}
		}
		public System.Collections.Generic.IEnumerable<ALVATRO.ToolPattern.DataExport.IDataRecord> Records
		{
			get
			{
				// Rows are read when Records is enumerated, so rows added after construction are
				// exported. Columns added later are missing from Fields.
				System.Data.DataRowCollection rows = this.dataTable.Rows;
				for (int i = 0; i < rows.Count; i++)
				{
					System.Data.DataRow dataRow = rows[i];
					yield return new ALVATRO.ToolPattern.DataExport.DataTableExportProvider.DataRowAdapter(dataRow);
				}
			}
		}
		public DataTableExportProvider(System.Data.DataTable dataTable)
		{
			ALVATRO.ToolPattern.Requires.NotNull<System.Data.DataTable>(dataTable, "dataTable");
			this.dataTable = dataTable;
			this.InitializeDataColumnCollection();
		}
		private void InitializeDataColumnCollection()
		{
			this.fields = new System.Collections.Generic.List<ALVATRO.ToolPattern.DataExport.IDataField>();
			foreach (System.Data.DataColumn dataColumn in this.dataTable.Columns)
			{
				this.fields.Add(new ALVATRO.ToolPattern.DataExport.DataTableExportProvider.DataColumnAdapter(dataColumn));
			}
		}
	}
}
