using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.ExcelLibray;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Label and row reading helpers for SLDocument worksheets.
    /// </summary>
    public static class SLHelper
    {
        /// <summary>
        /// same as SLDocument.GetCellPosition(...), but out-variables for direct data access
        /// </summary>
        public static void GetCellLocation(string cellReference, out int row, out int column)
        {
            // The letters form the column and the rest is the row, for example "C4" gives row 4
            // and column 3. A reference without digits throws in int.Parse.
            int cnt = cellReference.Count(character => Char.IsLetter(character));
            row = int.Parse(cellReference.Substring(cnt));

            column = SLConvert.ToColumnIndex(cellReference);
        }

        /// <summary>
        /// searches the document for a specific cell and compares its content with the given label
        /// </summary>
        /// <param name="cellReference">the expected position of the given label (e.g. "C4")</param>
        /// <param name="exceptedLabel">the content that should be in the specified cell</param>
        /// <param name="foundValue">the value of the cell to the right of the expected position</param>
        /// <returns>true, if label is found</returns>
        public static bool TryGetLabelledString(SLDocument document, string cellReference, string exceptedLabel, out string foundValue)
        {
            // foundValue stays null when the label does not match.
            foundValue = null;

            int row;
            int column;

            GetCellLocation(cellReference, out row, out column);

            // step1 - search labels

            if (document.GetCellValueAsString(row, column).Equals(exceptedLabel))
            {
                // step2 - get given info of cell on the right
                foundValue = document.GetCellValueAsString(row, column + 1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// returns cells' values of given row from left to right as long as one of them is not empty
        /// </summary>
        /// <param name="document">information sheet</param>
        /// <param name="row">row number of labels and data</param>
        /// <param name="column">if supplied, the starting index that is included (ignore easier additional labels to the left of actual mapping)</param>
        /// <param name="maximumColumnCount">defines maximum amount of collected values. if omitted, all columns of the document will be considered</param>
        /// <param name="stopOnEmptyValue">if false, the processing will not stopp on the first missing value, instead the maximumColumnCount is the upper bound of cells to check</param>
        /// <returns>collected values of cells</returns>
        public static List<string> GetRowValues(this SLDocument document, int row, int column = 1, int maximumColumnCount = -1, bool stopOnEmptyValue = true)
        {
            // get amount of columns
            if (maximumColumnCount == -1)
            {
                // -1 means every column the sheet reports, starting from the given column.
                maximumColumnCount = document.GetWorksheetStatistics().NumberOfColumns;
            }

            // await headers and store until empty row is hit
            var result = new List<string>();
            bool isEmpty = true;
            while (column <= maximumColumnCount)
            {
                // Column is incremented after the read, so the loop visits column through
                // maximumColumnCount inclusive.
                string value = document.GetCellValueAsString(row, column++);

                if (!String.IsNullOrEmpty(value))
                {
                    isEmpty = false;
                }
                else if (stopOnEmptyValue)
                {
                    // The empty cell that stops the loop is not added.
                    break;
                }

                result.Add(value);
            }

            // A row with only empty cells returns an empty list, even when stopOnEmptyValue is
            // false and blanks were collected.
            if (isEmpty)
            {
                result.Clear();
            }

            return result;
        }

        /// <summary>
        /// The start cell sets both the row and the first column, for example "B2" gives row 2 and
        /// column 2.
        /// </summary>
        public static List<string> GetRowValues(SLDocument document, string firstCellReference, int maximumColumnCount = -1, bool stopOnEmptyValue = true)
        {
            int row;
            int column;

            GetCellLocation(firstCellReference, out row, out column);

            return GetRowValues(document, row, column, maximumColumnCount, stopOnEmptyValue);
        }
    }
}
