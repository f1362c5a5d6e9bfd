/*
 * Holds one shared default settings instance for the HTML exporter, set to UTF-8 encoding and the
 * invariant culture.
 */
using System.Globalization;
using System.Text;

namespace ALVATRO.ToolPattern.DataExport.Html
{
    /// <summary>
    ///     Класс - значения настроек Html экспортера
    /// </summary>
    public class HtmlExporterSettings : TextExporterSettings
    {
        #region Construction

        /// <summary>
        /// Runs once, before Default is first read. Default is a single mutable object, so changing
        /// its properties affects any code holding that same instance, including exporters built
        /// with the parameterless constructor.
        /// </summary>
        static HtmlExporterSettings()
        {
            Default = new HtmlExporterSettings
                          {
                              Encoding = Encoding.UTF8,
                              FormatProvider = CultureInfo.InvariantCulture,
                          };
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Значения настроек по умолчанию
        /// </summary>
        public static HtmlExporterSettings Default { get; private set; }

        #endregion
    }
}
