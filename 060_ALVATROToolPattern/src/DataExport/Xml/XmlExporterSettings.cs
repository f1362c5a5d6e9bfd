using System.Globalization;
using System.Text;

namespace ALVATRO.ToolPattern.DataExport.Xml
{
    /// <summary>
    ///     Класс - значения настроек Xml экспортера
    /// </summary>
    public class XmlExporterSettings : TextExporterSettings
    {
        #region Construction

        static XmlExporterSettings()
        {
            // With these defaults a record comes out as an Item element under Items, with each
            // field one level further in at 4 spaces per level.
            Default = new XmlExporterSettings
                          {
                              Encoding = Encoding.UTF8,
                              FormatProvider = CultureInfo.InvariantCulture,
                              RootElementName = "Items",
                              ItemElementName = "Item",
                              Indentation = 4,
                              IndentChar = " ",
                          };
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Имя элемента, хранящего набор данных
        /// </summary>
        public string RootElementName { get; set; }

        /// <summary>
        ///     Имя элемента, хранящего отдельную запись
        /// </summary>
        public string ItemElementName { get; set; }

        /// <summary>
        ///     Размер отступа
        /// </summary>
        public int Indentation { get; set; }

        /// <summary>
        ///     Символ - отступ
        /// </summary>
        public string IndentChar { get; set; }

        /// <summary>
        ///     Значения настроек по умолчанию
        /// </summary>
        public static XmlExporterSettings Default { get; private set; }

        #endregion
    }
}
