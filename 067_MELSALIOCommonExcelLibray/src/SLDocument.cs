/*
 * Keeps an .xlsx workbook open in a memory copy and edits it through the Open XML SDK. The
 * constructor copies the file into a stream and selects the first worksheet. Reads and writes go
 * through FindCell and GetOrCreateCell on the selected sheet's SheetData, and SaveAs saves the
 * package and clones it to a path. A row-index cache and a shared-string list are built lazily,
 * and selecting another sheet drops the row cache. Text is written as inline strings, so the
 * shared-string table is only read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace MELSALIO.Common.ExcelLibray
{
    /// <summary>
    /// An .xlsx workbook loaded in memory: one worksheet is selected at a time (the first at load),
    /// cells are read and written by reference ("B2") or by 1-based row and column, and SaveAs
    /// writes the workbook to a file. The file that was loaded is never changed.
    /// </summary>
    public class SLDocument : IDisposable
    {
        /// <summary>
        /// Holds the whole package. The SpreadsheetDocument reads and writes through this stream,
        /// so the stream must outlive _document and is disposed after it.
        /// </summary>
        private readonly MemoryStream _stream;
        private readonly SpreadsheetDocument _document;
        /// <summary>
        /// Null until a worksheet is selected. It stays null for a workbook with no sheets, and
        /// SheetData then throws on first use.
        /// </summary>
        private WorksheetPart _worksheetPart;
        private string _worksheetName;
        /// <summary>
        /// Maps each row number to its Row on the current sheet. Built on the first FindRow, reset
        /// by SelectWorksheet, and added to by GetOrCreateCell.
        /// </summary>
        private Dictionary<int, Row> _rows;
        /// <summary>
        /// Texts of the shared-string table in index order, loaded on the first shared-string cell
        /// that is read.
        /// </summary>
        private List<string> _sharedStrings;

        /// <summary>
        /// Loads the workbook; throws when the file is missing or is no .xlsx workbook.
        /// </summary>
        public SLDocument(string fileName)
        {
            this._stream = new MemoryStream();
            // FileShare.ReadWrite lets the file be read while another program has it open. Only
            // the memory copy is edited, so the file on disk stays as it was.
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                file.CopyTo(this._stream);
            }

            // Copying leaves the position at the end. Rewinding lets the package be read from the
            // start, and opening it editable allows the writes below.
            this._stream.Position = 0;
            this._document = SpreadsheetDocument.Open(this._stream, true);

            Sheet first = this.Sheets.FirstOrDefault();
            if (first != null)
            {
                this.SelectWorksheet(first.Name);
            }
        }

        private WorkbookPart WorkbookPart
        {
            get { return this._document.WorkbookPart; }
        }

        private IEnumerable<Sheet> Sheets
        {
            get
            {
                // A workbook without a Sheets element yields no sheets instead of throwing.
                Sheets sheets = this.WorkbookPart.Workbook.Sheets;
                return sheets != null ? sheets.Elements<Sheet>() : Enumerable.Empty<Sheet>();
            }
        }

        private SheetData SheetData
        {
            get
            {
                if (this._worksheetPart == null)
                {
                    throw new InvalidOperationException("The workbook has no worksheet.");
                }

                Worksheet worksheet = this._worksheetPart.Worksheet;
                SheetData sheetData = worksheet.GetFirstChild<SheetData>();
                // A worksheet without SheetData gets an empty one, so writers always have a parent
                // for new rows.
                if (sheetData == null)
                {
                    sheetData = worksheet.AppendChild(new SheetData());
                }

                return sheetData;
            }
        }

        #region Worksheets

        /// <summary>
        /// Names of the worksheets, in workbook order.
        /// </summary>
        public List<string> GetSheetNames()
        {
            return this.Sheets.Select(sheet => sheet.Name.Value).ToList();
        }

        /// <summary>
        /// Makes the named worksheet (case-insensitive) the current one; false when there is none.
        /// </summary>
        public bool SelectWorksheet(string worksheetName)
        {
            // The first case-insensitive match wins, so "data" selects a sheet named "Data".
            Sheet sheet = this.Sheets.FirstOrDefault(s => string.Equals(s.Name, worksheetName, StringComparison.OrdinalIgnoreCase));
            if (sheet == null)
            {
                return false;
            }

            this._worksheetPart = (WorksheetPart)this.WorkbookPart.GetPartById(sheet.Id);
            this._worksheetName = sheet.Name;
            // The row cache belongs to the previous sheet and is rebuilt by the next FindRow. The
            // shared strings are kept because they are workbook-wide.
            this._rows = null;
            return true;
        }

        public string GetCurrentWorksheetName()
        {
            // Null when the workbook has no sheets.
            return this._worksheetName;
        }

        /// <summary>
        /// Last row and last column of the current worksheet that hold a value.
        /// </summary>
        public SLWorksheetStatistics GetWorksheetStatistics()
        {
            SLWorksheetStatistics statistics = new SLWorksheetStatistics();
            foreach (Row row in this.SheetData.Elements<Row>())
            {
                foreach (KeyValuePair<int, Cell> cell in EnumerateCells(row))
                {
                    // Only cells whose text is non-empty count, so a styled but blank cell does
                    // not widen the range. With only B3 filled, the result is 3 rows and 2
                    // columns.
                    if (!string.IsNullOrEmpty(this.ReadCell(cell.Value)))
                    {
                        statistics.NumberOfRows = Math.Max(statistics.NumberOfRows, (int)row.RowIndex.Value);
                        statistics.NumberOfColumns = Math.Max(statistics.NumberOfColumns, cell.Key);
                    }
                }
            }

            return statistics;
        }

        #endregion Worksheets

        #region Reading

        /// <summary>
        /// Text of a cell: strings as written, numbers in invariant form, booleans as TRUE/FALSE;
        /// an empty or missing cell gives an empty string.
        /// </summary>
        public string GetCellValueAsString(int rowIndex, int columnIndex)
        {
            Cell cell = this.FindCell(rowIndex, columnIndex);
            // Reading never creates missing rows or cells.
            return cell == null ? string.Empty : this.ReadCell(cell);
        }

        public string GetCellValueAsString(string cellReference)
        {
            int rowIndex, columnIndex;
            // Throws for a reference without letters or without a row number, as SLConvert does.
            SLConvert.ToRowColumnIndex(cellReference, out rowIndex, out columnIndex);
            return this.GetCellValueAsString(rowIndex, columnIndex);
        }

        /// <summary>
        /// Whole-number value of a cell; 0 when the cell is empty or holds no number.
        /// </summary>
        public int GetCellValueAsInt32(int rowIndex, int columnIndex)
        {
            double value;
            string text = this.GetCellValueAsString(rowIndex, columnIndex);
            // The text is parsed as invariant floating point, and the cast truncates toward zero,
            // so "12.7" gives 12. "TRUE" or any other text gives 0.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return (int)value;
            }

            return 0;
        }

        private string ReadCell(Cell cell)
        {
            // Inline strings are checked first because they carry their text in InlineString, not
            // in CellValue.
            if (cell.DataType != null && cell.DataType.Value == CellValues.InlineString)
            {
                return cell.InlineString != null ? cell.InlineString.InnerText : string.Empty;
            }

            if (cell.CellValue == null)
            {
                return string.Empty;
            }

            string text = cell.CellValue.Text;
            // A cell with no data type is a number, returned as stored.
            if (cell.DataType == null)
            {
                return text;
            }

            if (cell.DataType.Value == CellValues.SharedString)
            {
                SharedStringTablePart table = this.WorkbookPart.SharedStringTablePart;
                int index;
                // The stored value is an index into the shared-string table. A missing table or a
                // non-integer index gives an empty string.
                if (table == null || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                {
                    return string.Empty;
                }

                // Loaded once and kept: this class writes text only as inline strings and never
                // changes the table.
                if (this._sharedStrings == null)
                {
                    this._sharedStrings = table.SharedStringTable.Elements<SharedStringItem>().Select(item => item.InnerText).ToList();
                }

                // An index outside the table gives an empty string instead of throwing.
                return index >= 0 && index < this._sharedStrings.Count ? this._sharedStrings[index] : string.Empty;
            }

            if (cell.DataType.Value == CellValues.Boolean)
            {
                // Booleans are stored as 1 or 0.
                return text == "1" ? "TRUE" : "FALSE";
            }

            // Any other type, such as a formula's string result or an error, returns its stored
            // text.
            return text;
        }

        #endregion Reading

        #region Writing

        public void SetCellValue(string cellReference, string value)
        {
            int rowIndex, columnIndex;
            SLConvert.ToRowColumnIndex(cellReference, out rowIndex, out columnIndex);
            this.SetCellValue(rowIndex, columnIndex, value);
        }

        public void SetCellValue(string cellReference, int value)
        {
            // Integers are written as doubles, so 5 reads back as "5".
            this.SetCellValue(cellReference, (double)value);
        }

        public void SetCellValue(string cellReference, double value)
        {
            int rowIndex, columnIndex;
            SLConvert.ToRowColumnIndex(cellReference, out rowIndex, out columnIndex);
            this.SetCellValue(rowIndex, columnIndex, value);
        }

        /// <summary>
        /// Writes a text (null is written as an empty text); the cell keeps its style.
        /// </summary>
        public void SetCellValue(int rowIndex, int columnIndex, string value)
        {
            Cell cell = this.GetOrCreateCell(rowIndex, columnIndex);
            // ClearContent drops any formula and old value first, so the cell holds only the new
            // text.
            ClearContent(cell);
            cell.DataType = CellValues.InlineString;
            // Preserve keeps the text's leading and trailing spaces when the file is read.
            cell.InlineString = new InlineString(new Text(value ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve });
        }

        public void SetCellValue(int rowIndex, int columnIndex, int value)
        {
            this.SetCellValue(rowIndex, columnIndex, (double)value);
        }

        /// <summary>
        /// Writes a number; the cell keeps its style (and so its number format).
        /// </summary>
        public void SetCellValue(int rowIndex, int columnIndex, double value)
        {
            Cell cell = this.GetOrCreateCell(rowIndex, columnIndex);
            // Clearing DataType as well leaves the cell typed as a number, the default for a cell
            // with no type.
            ClearContent(cell);
            // The "R" format writes text that parses back to the same double, so 0.1 stays "0.1".
            cell.CellValue = new CellValue(value.ToString("R", CultureInfo.InvariantCulture));
        }

        private static void ClearContent(Cell cell)
        {
            cell.CellFormula = null;
            cell.CellValue = null;
            cell.InlineString = null;
            // StyleIndex is left alone, which is how every write keeps the cell's format.
            cell.DataType = null;
        }

        #endregion Writing

        #region Styles

        /// <summary>
        /// A new style to fill and apply with SetCellStyle.
        /// </summary>
        public SLStyle CreateStyle()
        {
            return new SLStyle();
        }

        /// <summary>
        /// Applies what the style sets on top of the cell's current formatting.
        /// </summary>
        public void SetCellStyle(string cellReference, SLStyle style)
        {
            int rowIndex, columnIndex;
            SLConvert.ToRowColumnIndex(cellReference, out rowIndex, out columnIndex);
            Cell cell = this.GetOrCreateCell(rowIndex, columnIndex);

            Stylesheet stylesheet = this.GetOrCreateStylesheet();
            CellFormats cellFormats = stylesheet.CellFormats;
            // A cell without StyleIndex uses format 0. An index past the end of the list falls
            // back to a new default format.
            uint currentIndex = cell.StyleIndex != null ? cell.StyleIndex.Value : 0;
            CellFormat current = cellFormats.Elements<CellFormat>().ElementAtOrDefault((int)currentIndex);
            // The current format is cloned and the clone is appended, so other cells sharing that
            // format do not change.
            CellFormat format = current != null ? (CellFormat)current.CloneNode(true) : new CellFormat { FontId = 0, FillId = 0, BorderId = 0, FormatId = 0 };

            if (style.Font.Bold.HasValue)
            {
                Fonts fonts = stylesheet.Fonts;
                // The cell's current font is cloned the same way, so only bold changes and the
                // other font settings stay.
                uint fontId = format.FontId != null ? format.FontId.Value : 0;
                Font baseFont = fonts.Elements<Font>().ElementAtOrDefault((int)fontId);
                Font font = baseFont != null ? (Font)baseFont.CloneNode(true) : new Font();
                // Any existing Bold is removed first, so Bold false clears it and Bold true leaves
                // exactly one.
                font.RemoveAllChildren<Bold>();
                if (style.Font.Bold.Value)
                {
                    font.InsertAt(new Bold(), 0);
                }

                // Each call appends a new font: with 3 fonts, the new one becomes index 3 and
                // Count becomes 4.
                fonts.AppendChild(font);
                fonts.Count = (uint)fonts.ChildElements.Count;
                format.FontId = fonts.Count - 1;
                format.ApplyFont = true;
            }

            if (style.Alignment.Horizontal.HasValue)
            {
                if (format.Alignment == null)
                {
                    format.Alignment = new Alignment();
                }

                format.Alignment.Horizontal = style.Alignment.Horizontal.Value;
                format.ApplyAlignment = true;
            }

            // Every call appends one format, so existing indexes never shift; the cell then points
            // at the last format.
            cellFormats.AppendChild(format);
            cellFormats.Count = (uint)cellFormats.ChildElements.Count;
            cell.StyleIndex = cellFormats.Count - 1;
        }

        /// <summary>
        /// Gives the target cell the style of the source cell.
        /// </summary>
        public void CopyCellStyle(int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex)
        {
            Cell source = this.FindCell(fromRowIndex, fromColumnIndex);
            // A missing or unstyled source gives the target no StyleIndex, which means format 0.
            UInt32Value styleIndex = source != null && source.StyleIndex != null ? new UInt32Value(source.StyleIndex.Value) : null;
            Cell target = this.GetOrCreateCell(toRowIndex, toColumnIndex);
            target.StyleIndex = styleIndex;
        }

        private Stylesheet GetOrCreateStylesheet()
        {
            WorkbookStylesPart stylesPart = this.WorkbookPart.WorkbookStylesPart;
            if (stylesPart == null)
            {
                stylesPart = this.WorkbookPart.AddNewPart<WorkbookStylesPart>();
            }

            if (stylesPart.Stylesheet == null)
            {
                stylesPart.Stylesheet = new Stylesheet();
            }

            Stylesheet stylesheet = stylesPart.Stylesheet;
            // Missing collections get default first entries, so index 0 of fonts, borders and cell
            // formats exists when SetCellStyle looks it up.
            if (stylesheet.Fonts == null)
            {
                stylesheet.Fonts = new Fonts(new Font()) { Count = 1 };
            }

            if (stylesheet.Fills == null)
            {
                // The first two fills are the none and gray125 patterns that spreadsheet
                // applications reserve.
                stylesheet.Fills = new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }), new Fill(new PatternFill { PatternType = PatternValues.Gray125 })) { Count = 2 };
            }

            if (stylesheet.Borders == null)
            {
                stylesheet.Borders = new Borders(new Border()) { Count = 1 };
            }

            if (stylesheet.CellFormats == null)
            {
                stylesheet.CellFormats = new CellFormats(new CellFormat { FontId = 0, FillId = 0, BorderId = 0, FormatId = 0 }) { Count = 1 };
            }

            return stylesheet;
        }

        #endregion Styles

        #region Copy

        /// <summary>
        /// Copies the block from (startRowIndex, startColumnIndex) to (endRowIndex, endColumnIndex)
        /// so that its top left corner lands on (anchorRowIndex, anchorColumnIndex): either the
        /// column widths only, or the cells with contents and formatting.
        /// </summary>
        public void CopyCell(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, int anchorRowIndex, int anchorColumnIndex, SLPasteTypeValues pasteOption)
        {
            // The offsets move each source position onto the target: copying B2:C3 to anchor E5
            // gives rowOffset 3 and columnOffset 3, so B2 lands on E5 and C3 on F6.
            int columnOffset = anchorColumnIndex - startColumnIndex;
            int rowOffset = anchorRowIndex - startRowIndex;

            if (pasteOption == SLPasteTypeValues.Width)
            {
                // All widths are gathered before any is written, because SetColumnDefinition
                // splits the ranges that FindColumn reads. Columns without a definition are
                // skipped, so their targets keep their widths.
                List<KeyValuePair<int, Column>> widths = new List<KeyValuePair<int, Column>>();
                for (int column = startColumnIndex; column <= endColumnIndex; column++)
                {
                    Column definition = this.FindColumn(column);
                    if (definition != null)
                    {
                        widths.Add(new KeyValuePair<int, Column>(column + columnOffset, definition));
                    }
                }

                foreach (KeyValuePair<int, Column> width in widths)
                {
                    this.SetColumnDefinition(width.Key, width.Value);
                }

                return;
            }

            // Read the whole block first, so an overlapping target does not feed the copy.
            List<System.Tuple<int, int, Cell>> cells = new List<System.Tuple<int, int, Cell>>();
            for (int row = startRowIndex; row <= endRowIndex; row++)
            {
                for (int column = startColumnIndex; column <= endColumnIndex; column++)
                {
                    Cell source = this.FindCell(row, column);
                    // Each source cell is cloned now. A missing one is recorded as null, so its
                    // target is still cleared.
                    cells.Add(System.Tuple.Create(row + rowOffset, column + columnOffset, source != null ? (Cell)source.CloneNode(true) : null));
                }
            }

            foreach (System.Tuple<int, int, Cell> copy in cells)
            {
                Cell target = this.GetOrCreateCell(copy.Item1, copy.Item2);
                ClearContent(target);
                Cell source = copy.Item3;
                if (source == null)
                {
                    // A missing source leaves the target empty and back on format 0.
                    target.StyleIndex = null;
                    continue;
                }

                // Style, type, formula, value and inline text are copied as they are. Formula
                // texts are not shifted, so a relative formula keeps pointing at the source's
                // cells.
                target.StyleIndex = source.StyleIndex != null ? new UInt32Value(source.StyleIndex.Value) : null;
                target.DataType = source.DataType != null ? new EnumValue<CellValues>(source.DataType.Value) : null;
                if (source.CellFormula != null)
                {
                    target.CellFormula = (CellFormula)source.CellFormula.CloneNode(true);
                }

                if (source.CellValue != null)
                {
                    target.CellValue = (CellValue)source.CellValue.CloneNode(true);
                }

                if (source.InlineString != null)
                {
                    target.InlineString = (InlineString)source.InlineString.CloneNode(true);
                }
            }
        }

        private Column FindColumn(int columnIndex)
        {
            Columns columns = this._worksheetPart.Worksheet.GetFirstChild<Columns>();
            if (columns == null)
            {
                return null;
            }

            // Returns the first definition whose Min..Max range contains the column, or null.
            return columns.Elements<Column>().FirstOrDefault(c => c.Min <= columnIndex && c.Max >= columnIndex);
        }

        /// <summary>
        /// Gives one column the width (and hidden state) of a column definition, splitting any
        /// range that covers it.
        /// </summary>
        private void SetColumnDefinition(int columnIndex, Column source)
        {
            Worksheet worksheet = this._worksheetPart.Worksheet;
            Columns columns = worksheet.GetFirstChild<Columns>();
            if (columns == null)
            {
                columns = new Columns();
                // The cols element goes before sheetData, the order the worksheet schema requires.
                worksheet.InsertBefore(columns, this.SheetData);
            }

            // Example: with a definition for columns 2..5, setting column 3 inserts 2..2 before it
            // and 4..5 after it and removes the original; the new 3..3 then goes in.
            Column covering = columns.Elements<Column>().FirstOrDefault(c => c.Min <= columnIndex && c.Max >= columnIndex);
            if (covering != null)
            {
                uint min = covering.Min, max = covering.Max;
                if (min < columnIndex)
                {
                    Column before = (Column)covering.CloneNode(true);
                    before.Max = (uint)columnIndex - 1;
                    columns.InsertBefore(before, covering);
                }

                if (max > columnIndex)
                {
                    Column after = (Column)covering.CloneNode(true);
                    after.Min = (uint)columnIndex + 1;
                    columns.InsertAfter(after, covering);
                }

                covering.Remove();
            }

            Column column = (Column)source.CloneNode(true);
            column.Min = (uint)columnIndex;
            column.Max = (uint)columnIndex;
            // The new definition goes before the first one that starts after it, which keeps
            // definitions sorted by Min.
            Column next = columns.Elements<Column>().FirstOrDefault(c => c.Min > columnIndex);
            if (next != null)
            {
                columns.InsertBefore(column, next);
            }
            else
            {
                columns.AppendChild(column);
            }
        }

        #endregion Copy

        #region Saving

        /// <summary>
        /// Writes the workbook to the file, replacing it.
        /// </summary>
        public void SaveAs(string fileName)
        {
            // Save writes pending changes to the memory stream. Clone then writes a copy of the
            // package to fileName, and disposing that copy closes the file.
            this._document.Save();
            using (SpreadsheetDocument copy = (SpreadsheetDocument)this._document.Clone(fileName, false))
            {
            }
        }

        public void Dispose()
        {
            // The document is disposed before the stream it writes into.
            this._document.Dispose();
            this._stream.Dispose();
        }

        #endregion Saving

        #region Cells

        /// <summary>
        /// Cells of a row with their column index; cells written without a reference follow the
        /// previous one.
        /// </summary>
        private static IEnumerable<KeyValuePair<int, Cell>> EnumerateCells(Row row)
        {
            int column = 0;
            foreach (Cell cell in row.Elements<Cell>())
            {
                // A cell with a reference such as "C4" gets column 3. A cell without one takes the
                // previous column plus one, and a first such cell takes 1.
                column = cell.CellReference != null && cell.CellReference.HasValue ? SLConvert.ToColumnIndex(cell.CellReference.Value) : column + 1;
                yield return new KeyValuePair<int, Cell>(column, cell);
            }
        }

        private Row FindRow(int rowIndex)
        {
            if (this._rows == null)
            {
                // Rows written without an index follow the previous one.
                this._rows = new Dictionary<int, Row>();
                int previous = 0;
                foreach (Row row in this.SheetData.Elements<Row>())
                {
                    // A row without an index takes the previous index plus one. A later duplicate
                    // index replaces the earlier entry.
                    int index = row.RowIndex != null ? (int)row.RowIndex.Value : previous + 1;
                    this._rows[index] = row;
                    previous = index;
                }
            }

            Row found;
            // Null when the row does not exist.
            return this._rows.TryGetValue(rowIndex, out found) ? found : null;
        }

        private Cell FindCell(int rowIndex, int columnIndex)
        {
            Row row = this.FindRow(rowIndex);
            if (row == null)
            {
                return null;
            }

            // Returns the first cell whose column matches, or null.
            return EnumerateCells(row).Where(c => c.Key == columnIndex).Select(c => c.Value).FirstOrDefault();
        }

        private Cell GetOrCreateCell(int rowIndex, int columnIndex)
        {
            // Indexes below 1 are rejected before anything is added to the sheet.
            if (rowIndex < 1 || columnIndex < 1)
            {
                throw new ArgumentOutOfRangeException(rowIndex < 1 ? nameof(rowIndex) : nameof(columnIndex));
            }

            // Reading SheetData here creates it if it is missing, and throws when no worksheet is
            // selected.
            SheetData sheetData = this.SheetData;
            Row row = this.FindRow(rowIndex);
            if (row == null)
            {
                row = new Row { RowIndex = (uint)rowIndex };
                // Rows without RowIndex are passed over. When no later numbered row exists, the
                // new row is appended.
                Row next = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value > rowIndex);
                if (next != null)
                {
                    sheetData.InsertBefore(row, next);
                }
                else
                {
                    sheetData.AppendChild(row);
                }

                // The new row is added to the cache that FindRow has just built.
                this._rows[rowIndex] = row;
            }

            // Give every cell of the row its reference, so positions stay explicit once cells are inserted.
            foreach (KeyValuePair<int, Cell> existing in EnumerateCells(row).ToList())
            {
                if (existing.Value.CellReference == null)
                {
                    // The reference uses the requested row, so an unreferenced second cell in row
                    // 7 gets "B7".
                    existing.Value.CellReference = SLConvert.ToCellReference(rowIndex, existing.Key);
                }
            }

            // An existing cell is returned as it is, keeping its value and style.
            Cell found = EnumerateCells(row).Where(c => c.Key == columnIndex).Select(c => c.Value).FirstOrDefault();
            if (found != null)
            {
                return found;
            }

            Cell cell = new Cell { CellReference = SLConvert.ToCellReference(rowIndex, columnIndex) };
            // The new cell goes before the first cell with a higher column, which keeps cells in
            // column order.
            Cell after = EnumerateCells(row).Where(c => c.Key > columnIndex).Select(c => c.Value).FirstOrDefault();
            if (after != null)
            {
                row.InsertBefore(cell, after);
            }
            else
            {
                row.AppendChild(cell);
            }

            if (row.Spans != null)
            {
                // Spans holds the column range of the row's cells. After an insert it may no
                // longer cover them, so it is removed.
                row.Spans = null;
            }

            return cell;
        }

        #endregion Cells
    }
}
