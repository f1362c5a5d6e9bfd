/*
 * Writes records as indented XML. It writes a declaration and a root element, then for each record
 * an item element holding one child per field, and finally closes the root. Indentation depth
 * lives in the instance field level: WriteStartElement raises it and WriteEndElement lowers it.
 * The value carries over between exports, so a header must be matched by its footer for the next
 * export on the same instance to start at depth zero. Element names pass through
 * XmlConvert.EncodeName, and text and attribute values are escaped by the caller before
 * WriteElement writes them unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace ALVATRO.ToolPattern.DataExport.Xml
{
    /// <summary>
    ///     Класс - экспортер данных в формат Xml
    /// </summary>
    public class XmlExporter : TextExporter<XmlExporterSettings>
    {
        #region Fields

        /// <summary>
        /// Current nesting depth; WriteIndentationChar multiplies it by Settings.Indentation to get
        /// how many IndentChar strings to write.
        /// </summary>
        private int level;

        #endregion

        #region Ctors

        /// <summary>
        ///     Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="settings">Настройки</param>
        public XmlExporter(XmlExporterSettings settings) : base(settings)
        {
        }

        /// <summary>
        ///     Инициализация нового экземпляра класса
        /// </summary>
        public XmlExporter() : this(XmlExporterSettings.Default)
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The tag goes on its own line and level rises afterwards, so the tag sits at the parent's
        /// depth and its children are one step deeper.
        /// </summary>
        private void WriteStartElement(string name, TextWriter writer)
        {
            WriteIndentationChar(writer);
            writer.Write("<");
            writer.Write(XmlConvert.EncodeName(name));
            writer.WriteLine(">");
            level++;
        }

        /// <summary>
        /// Level drops before indenting so the closing tag lines up with its opening tag.
        /// </summary>
        private void WriteEndElement(string name, TextWriter writer)
        {
            level--;
            WriteIndentationChar(writer);
            writer.Write("</");
            writer.Write(XmlConvert.EncodeName(name));
            writer.WriteLine(">");
        }

        /// <summary>
        /// Writes a whole element on one line. Attribute keys and values and the element value are
        /// written as given, so they arrive already escaped from WriteDataRecord.
        /// </summary>
        private void WriteElement(string name, object value, IEnumerable<KeyValuePair<string, object>> attributes,
                                  TextWriter writer)
        {
            WriteIndentationChar(writer);
            writer.Write("<");
            writer.Write(XmlConvert.EncodeName(name));
            foreach (KeyValuePair<string, object> keyValuePair in attributes)
            {
                writer.Write(" {0}=\"{1}\"", keyValuePair.Key, keyValuePair.Value);
            }
            writer.Write(">");
            writer.Write(value);
            writer.Write("</");
            writer.Write(XmlConvert.EncodeName(name));
            writer.WriteLine(">");
        }

        /// <summary>
        /// IndentChar is a string repeated as a whole. With the defaults (Indentation 4, " ") at
        /// level 2 this writes 8 spaces.
        /// </summary>
        private void WriteIndentationChar(TextWriter writer)
        {
            for (int i = 0; i < level*Settings.Indentation; i++)
            {
                writer.Write(Settings.IndentChar);
            }
        }

        #endregion

        #region Overrides

        protected override void WriteHeader(IExportDataProvider dataProvider, TextWriter writer)
        {
            // The declaration text is fixed. WriteStartElement then leaves level at 1 for the
            // items.
            writer.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>");
            WriteStartElement(Settings.RootElementName, writer);
        }

        protected override void WriteDataRecord(IExportDataProvider dataProvider, IDataRecord current, TextWriter writer)
        {
            // With the defaults, a field Name with value x at level 2 is written as eight spaces,
            // then <Name header="Name">x</Name>.
            WriteStartElement(Settings.ItemElementName, writer);
            foreach (IDataField field in dataProvider.Fields)
            {
                // The value is formatted and escaped. The header is escaped too, which matters
                // because it is written inside double quotes and Escape turns " into &quot;.
                string value = SecurityElement.Escape(Format(field.Format, current[field.Name]));
                var attributes = new Dictionary<string, object>
                                     {{"header", SecurityElement.Escape(field.Header ?? field.Name)}};
                WriteElement(field.Name, value, attributes, writer);
            }
            WriteEndElement(Settings.ItemElementName, writer);
        }

        /// <summary>
        /// Closing the root brings level back to 0, ready for another export on this instance.
        /// </summary>
        protected override void WriteFooter(IExportDataProvider dataProvider, TextWriter writer)
        {
            WriteEndElement(Settings.RootElementName, writer);
        }

        #endregion
    }
}
