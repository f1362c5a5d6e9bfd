/*
 * Writes tabular data as delimited text. It writes a header row of field headers, falling back to
 * field names, and then one line per record. Each value goes through the base Format and is
 * wrapped in the value delimiter when its content requires it. Nothing is written as a footer.
 */
using System;
using System.IO;
namespace ALVATRO.ToolPattern.DataExport.Csv
{
	public class CsvExporter :ALVATRO.ToolPattern.DataExport.TextExporter<ALVATRO.ToolPattern.DataExport.Csv.CsvExporterSettings>
	{
		public CsvExporter(ALVATRO.ToolPattern.DataExport.Csv.CsvExporterSettings settings) : base(settings)
		{
		}
		public CsvExporter() : this(ALVATRO.ToolPattern.DataExport.Csv.CsvExporterSettings.Default)
		{
		}
		protected override void WriteHeader(ALVATRO.ToolPattern.DataExport.IExportDataProvider dataProvider, System.IO.TextWriter writer)
		{
			bool separatorNeeded = false;
			foreach (ALVATRO.ToolPattern.DataExport.IDataField field in dataProvider.Fields)
			{
				if (separatorNeeded)
				{
					writer.Write(base.Settings.FieldSeparator);
				}
				else
				{
					separatorNeeded = true;
				}
				// Headers are escaped just like values, so a header containing the field separator
				// is quoted.
				writer.Write(this.Escape((field.Header ?? field.Name)));
			}
			writer.Write(base.Settings.RecordSeparator);
		}
		protected override void WriteDataRecord(ALVATRO.ToolPattern.DataExport.IExportDataProvider dataProvider, ALVATRO.ToolPattern.DataExport.IDataRecord current, System.IO.TextWriter writer)
		{
			bool separatorNeeded = false;
			foreach (ALVATRO.ToolPattern.DataExport.IDataField field in dataProvider.Fields)
			{
				if (separatorNeeded)
				{
					writer.Write(base.Settings.FieldSeparator);
				}
				else
				{
					separatorNeeded = true;
				}
				this.WriteDataRecordValue(field.Format, current[field.Name], writer);
			}
			writer.Write(base.Settings.RecordSeparator);
		}
		private void WriteDataRecordValue(string format, object value, System.IO.TextWriter writer)
		{
			// A null value writes nothing, which leaves an empty cell between two separators.
			if (value == null)
			{
				return;
			}
			string text = base.Format(format, value);
			text = this.Escape(text);
			writer.Write(text);
		}
		/// <summary>
		/// When escaping applies, the value is wrapped in the delimiter and each delimiter inside
		/// it is doubled. For example, with a double-quote delimiter, a,"b" becomes "a,""b""". An
		/// empty or null delimiter turns quoting off.
		/// </summary>
		private string Escape(string value)
		{
			string valueDelimiter = base.Settings.ValueDelimiter;
			if (!string.IsNullOrEmpty(valueDelimiter) && this.NeedsEscaping(ref value))
			{
				string format = valueDelimiter + "{0}" + valueDelimiter;
				return string.Format(format, value.Replace(valueDelimiter, valueDelimiter + valueDelimiter));
			}
			return value;
		}
		private bool NeedsEscaping(ref string value)
		{
			// Quoting is needed for leading or trailing whitespace and for any occurrence of the
			// field separator, the record separator or the delimiter. An empty string is never
			// quoted.
			return !string.IsNullOrEmpty(value) && (char.IsWhiteSpace(value, 0) || char.IsWhiteSpace(value, value.Length - 1) || value.Contains(base.Settings.FieldSeparator) || value.Contains(base.Settings.RecordSeparator) || value.Contains(base.Settings.ValueDelimiter));
		}
		protected override void WriteFooter(ALVATRO.ToolPattern.DataExport.IExportDataProvider dataProvider, System.IO.TextWriter writer)
		{
		}
	}
}
