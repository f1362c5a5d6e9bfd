/*
 * Holds the output settings shared by text exporters and the separators used for CSV. Default is
 * built once in the static constructor: UTF-8, invariant culture, comma fields, platform newline
 * records and a double-quote delimiter. Its properties are settable, so changing them affects
 * every exporter created with CsvExporter's parameterless constructor.
 */
using System;
using System.Globalization;
using System.Text;
namespace ALVATRO.ToolPattern.DataExport
{
	public abstract class TextExporterSettings
	{
		public System.Text.Encoding Encoding
		{
			get;
			set;
		}
		public System.IFormatProvider FormatProvider
		{
			get;
			set;
		}
	}
}
namespace ALVATRO.ToolPattern.DataExport.Csv
{
	public class CsvExporterSettings : ALVATRO.ToolPattern.DataExport.TextExporterSettings
	{
		public string ValueDelimiter
		{
			get;
			set;
		}
		public string FieldSeparator
		{
			get;
			set;
		}
		public string RecordSeparator
		{
			get;
			set;
		}
		public static ALVATRO.ToolPattern.DataExport.Csv.CsvExporterSettings Default
		{
			get;
			private set;
		}
		static CsvExporterSettings()
		{
			ALVATRO.ToolPattern.DataExport.Csv.CsvExporterSettings.Default = new ALVATRO.ToolPattern.DataExport.Csv.CsvExporterSettings
			{
				Encoding = System.Text.Encoding.UTF8,
				FormatProvider = System.Globalization.CultureInfo.InvariantCulture,
				FieldSeparator = ",",
				RecordSeparator = System.Environment.NewLine,
				ValueDelimiter = "\""
			};
		}
	}
}
