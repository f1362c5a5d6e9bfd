/*
 * Writes the exported data as one HTML table inside html and body tags. WriteHeader opens the
 * document and writes a header row. WriteDataRecord writes one row per record, and WriteFooter
 * closes the table, body and html tags, so the output only nests correctly when they run in that
 * order. Cells follow the order of dataProvider.Fields in both header and data rows, so the
 * columns line up. Every cell's text goes through SecurityElement.Escape, which turns <, >, &,
 * quotes and apostrophes into entities.
 */
using System.IO;
using System.Security;

namespace ALVATRO.ToolPattern.DataExport.Html
{
    /// <summary>
    ///     Класс - экспортер данных в формат HTML
    /// </summary>
    public class HtmlExporter : TextExporter<HtmlExporterSettings>
    {
        #region Ctors

        /// <summary>
        ///     Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="settings">Настройки</param>
        public HtmlExporter(HtmlExporterSettings settings) : base(settings)
        {
        }

        /// <summary>
        ///     Инициализация нового экземпляра класса
        /// </summary>
        public HtmlExporter() : this(HtmlExporterSettings.Default)
        {
        }

        #endregion

        #region Overrides

        protected override void WriteHeader(IExportDataProvider dataProvider, TextWriter writer)
        {
            writer.WriteLine(@"<html>");
            writer.WriteLine(@"  <body>");
            writer.WriteLine(@"    <table>");
            writer.Write(@"        <tr>");
            // A header cell shows field.Header and falls back to field.Name only when Header is
            // null, so an empty Header gives an empty cell.
            foreach (IDataField field in dataProvider.Fields)
            {
                writer.Write("<th>");
                writer.Write(SecurityElement.Escape((field.Header ?? field.Name)));
                writer.Write("</th>");
            }
            writer.WriteLine("</tr>");
        }

        protected override void WriteDataRecord(IExportDataProvider dataProvider, IDataRecord current, TextWriter writer)
        {
            writer.Write(@"        <tr>");
            foreach (IDataField field in dataProvider.Fields)
            {
                writer.Write("<td>");
                // The raw value is first turned into text by the inherited Format with the field's
                // format, and then escaped, so a value "a<b" ends up as "a&lt;b".
                writer.Write(SecurityElement.Escape(Format(field.Format, current[field.Name])));
                writer.Write("</td>");
            }
            writer.WriteLine("</tr>");
        }

        /// <summary>
        /// Closes, in reverse order, the three tags that WriteHeader left open.
        /// </summary>
        protected override void WriteFooter(IExportDataProvider dataProvider, TextWriter writer)
        {
            writer.WriteLine(@"    </table>");
            writer.WriteLine(@"  </body>");
            writer.WriteLine(@"</html>");
        }

        #endregion
    }
}
