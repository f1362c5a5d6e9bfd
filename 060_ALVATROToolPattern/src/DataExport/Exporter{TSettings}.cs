/*
 * Supplies the export pipeline shared by exporters. Events fire around the whole export and around
 * each record. A file-path overload creates the file and hands it to the stream overload. The text
 * variant writes a header, the records and a footer through one TextWriter, so subclasses supply
 * only those three writing steps.
 */
using System;
using System.IO;
namespace ALVATRO.ToolPattern.DataExport
{
	public abstract class Exporter<TSettings> :ALVATRO.ToolPattern.DataExport.IExporter<TSettings>, ALVATRO.ToolPattern.DataExport.IExporter where TSettings : class
	{
		public TSettings Settings
		{
			get;
			set;
		}
		public event System.EventHandler Exporting;
		public event System.EventHandler<ALVATRO.ToolPattern.DataExport.RecordExportingEventArgs> RecordExporting;
		public event System.EventHandler<ALVATRO.ToolPattern.DataExport.RecordExportedEventArgs> RecordExported;
		public event System.EventHandler Exported;
		protected Exporter(TSettings settings)
		{
			ALVATRO.ToolPattern.Requires.NotNull<TSettings>(settings, "settings");
			this.Settings = settings;
		}
		/// <summary>Called when the exporter starts to export.</summary>
		protected virtual void OnExporting()
		{
			Event.Raise(this.Exporting, this);
		}
		/// <summary>Called when the exporter starts to export the specified data record.</summary>
		/// <param name="e"></param>
		protected virtual void OnRecordExporting(ALVATRO.ToolPattern.DataExport.RecordExportingEventArgs e)
		{
			Event.Raise<ALVATRO.ToolPattern.DataExport.RecordExportingEventArgs>(this.RecordExporting, this, e);
		}
		/// <summary>Called when the exporter exported specified data record.</summary>
		/// <param name="e"></param>
		protected virtual void OnRecordExported(ALVATRO.ToolPattern.DataExport.RecordExportedEventArgs e)
		{
			Event.Raise<ALVATRO.ToolPattern.DataExport.RecordExportedEventArgs>(this.RecordExported, this, e);
		}
		/// <summary>Called when the exporter completed exporting.</summary>
		protected virtual void OnExported()
		{
			Event.Raise(this.Exported, this);
		}
		public abstract void Export(ALVATRO.ToolPattern.DataExport.IExportDataProvider dataProvider, System.IO.Stream output);
		public void Export(ALVATRO.ToolPattern.DataExport.IExportDataProvider dataProvider, string filePath)
		{
			// FileMode.Create overwrites an existing file, and the stream is closed once the
			// stream overload returns.
			using (System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
			{
				this.Export(dataProvider, fileStream);
			}
		}
	}
	public abstract class TextExporter<TSettings> : Exporter<TSettings> where TSettings : TextExporterSettings
	{
		protected TextExporter(TSettings settings) : base(settings)
		{
		}
		/// <summary>
		/// The default writer uses StreamWriter's own encoding. Subclasses override this method to
		/// supply a different writer.
		/// </summary>
		protected virtual System.IO.TextWriter CreateTextWriter(System.IO.Stream stream)
		{
			return new System.IO.StreamWriter(stream);
		}
		/// <summary>
		/// The order is: Exporting, then the header, then for each record RecordExporting followed
		/// by the write and RecordExported, then the footer, then disposing the writer, then
		/// Exported. A record cancelled in RecordExporting is neither written nor reported as
		/// exported.
		/// </summary>
		public override void Export(ALVATRO.ToolPattern.DataExport.IExportDataProvider dataProvider, System.IO.Stream output)
		{
			base.OnExporting();
			// Disposing the StreamWriter flushes it and also closes the output stream, so the
			// caller's stream cannot be used after Export.
			using (System.IO.TextWriter textWriter = this.CreateTextWriter(output))
			{
				this.WriteHeader(dataProvider, textWriter);
				foreach (ALVATRO.ToolPattern.DataExport.IDataRecord current in dataProvider.Records)
				{
					ALVATRO.ToolPattern.DataExport.RecordExportingEventArgs recordExportingEventArgs = new ALVATRO.ToolPattern.DataExport.RecordExportingEventArgs(current);
					base.OnRecordExporting(recordExportingEventArgs);
					if (recordExportingEventArgs.Cancel)
					{
						continue;
					}
					this.WriteDataRecord(dataProvider, current, textWriter);
					base.OnRecordExported(new ALVATRO.ToolPattern.DataExport.RecordExportedEventArgs(current));
				}
				this.WriteFooter(dataProvider, textWriter);
			}
			base.OnExported();
		}
		protected abstract void WriteHeader(ALVATRO.ToolPattern.DataExport.IExportDataProvider dataProvider, System.IO.TextWriter writer);
		protected abstract void WriteDataRecord(ALVATRO.ToolPattern.DataExport.IExportDataProvider dataProvider, ALVATRO.ToolPattern.DataExport.IDataRecord current, System.IO.TextWriter writer);
		protected abstract void WriteFooter(ALVATRO.ToolPattern.DataExport.IExportDataProvider dataProvider, System.IO.TextWriter writer);
		/// <summary>
		/// Builds a composite format item. A format of N2 gives {0:N2}, so 3.14159 becomes 3.14
		/// under the invariant culture. A null or empty format gives {0}, which uses the value's
		/// default string conversion.
		/// </summary>
		protected string Format(string format, object value)
		{
			if (!string.IsNullOrEmpty(format))
			{
				format = ":" + format;
			}
			format = "{0" + format + "}";
			return string.Format(base.Settings.FormatProvider, format, new object[]
			{
				value
			});
		}
	}
}
