using System;
using System.Collections.Generic;
using MELSALIO.Common.ExcelLibray;
using System.Linq;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    public static class SLHelper
    {
        /// <summary>
        /// Helper to convert cell reference to numeric value which define cell location in row and column
        /// </summary>
        /// <param name="cellReference">Cell reference. For example : A1</param>
        /// <param name="row">Row number</param>
        /// <param name="column">Column number</param>
        public static void GetCellLocation(string cellReference, out int row, out int column)
        {
            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(cellReference));
            // Counts letters anywhere in the reference and assumes they all come before the
            // digits. "AB12" gives 2 letters and row 12.
            int charCount = cellReference.Count(character => Char.IsLetter(character));
            // A reference with no digits makes Int32.Parse throw FormatException. The Debug.Assert
            // above only runs in debug builds.
            row = Int32.Parse(cellReference.Substring(charCount));
            column = SLConvert.ToColumnIndex(cellReference);
        }

        /// <summary>
        /// Helper to retrieve a labelled string inside an excel file.
        /// Example of usage : TryGetLabelledString(document, "B5", "General_Version", out outVersion)
        /// To : 
        ///     - verify if cell B5 contains "General_Version" string
        ///     - if it does, set outVersion param to C5 cell content.
        ///     - else outputs null.
        /// </summary>
        /// <param name="document">SL Document</param>
        /// <param name="cellReference">Cell reference that should contain the label. For example : B5</param>
        /// <param name="exceptedLabel">Expected label string to be compared with label read from cell found by cellReference. For example : "General_Version"</param>
        /// <param name="foundValue">The following value, in case B5 content matches expected label</param>
        /// <returns>True if the expected label is matching, else false.</returns>
        public static Boolean TryGetLabelledString(SLDocument document, string cellReference, string exceptedLabel, out string foundValue)
        {
            foundValue = null;

            int row, column;
            GetCellLocation(cellReference, out row, out column);

            // Exact, case-sensitive match. The value is taken from the cell directly to the right,
            // so the label at "B5" yields "C5".
            if (document.GetCellValueAsString(row, column).Equals(exceptedLabel))
            {
                foundValue = document.GetCellValueAsString(row, column + 1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get cell values from row n from the document excel. Doc is scanned from the given column up to the maximum column count or until there is an empty cell
        /// </summary>
        /// <param name="document">SL Document</param>
        /// <param name="row">Row number</param>
        /// <param name="column">Column number</param>
        /// <param name="maximumColumnCount">Maximum column number to tbe processed</param>
        /// <param name="stopOnEmptyValue">If parameter is set to true, the row process is stopped when an empty value is met.</param>
        /// <returns>List of content for cell from row n and column 1</returns>
        public static List<String> GetRowValues(SLDocument document, int row, int column = 1, int maximumColumnCount = -1, Boolean stopOnEmptyValue = true)
        {
            // -1 means scan up to the worksheet's column count.
            if (maximumColumnCount == -1)
                maximumColumnCount = document.GetWorksheetStatistics().NumberOfColumns;

            var result = new List<String>();
            Boolean isEmpty = true;
            while (column <= maximumColumnCount)
            {
                // column++ advances after each read, so the loop ends once the maximum column has
                // been read.
                String value = document.GetCellValueAsString(row, column++);

                if (!String.IsNullOrEmpty(value))
                    isEmpty = false;
                else
                {
                    // With stopOnEmptyValue, the empty cell is not added. Cells "a", "", "b" give
                    // ["a"]. Without it, all three are kept.
                    if (stopOnEmptyValue)
                        break;
                }
                
                result.Add( value );
            }

            // if the row is empty, clear the list
            if (isEmpty)
                result.Clear();

            return result;
        }

        /// <summary>
        /// Get cell values from row n from the document excel. Doc is scanned from the first cell up to the maximum column count or until there is an empty cell
        /// </summary>
        /// <param name="document">SL Document</param>
        /// <param name="firstCellReference">First cell reference</param>
        /// <param name="maximumColumnCount">Maximum column number to tbe processed</param>
        /// <param name="stopOnEmptyValue">If parameter is set to true, the row process is stopped when an empty value is met.</param>
        /// <returns>List of content for cell from row n and column 1</returns>
        public static List<String> GetRowValues(SLDocument document, string firstCellReference, int maximumColumnCount = -1, Boolean stopOnEmptyValue = true)
        {
            int row, column;
            GetCellLocation(firstCellReference, out row, out column);
            return GetRowValues(document, row, column, maximumColumnCount, stopOnEmptyValue);
        }
    }
}
