/*
 * Converts between spreadsheet cell references and 1-based indexes. Column letters are read as
 * base 26 with no zero digit, so A is 1, Z is 26 and AA is 27. ToRowColumnIndex splits a reference
 * into row and column, and ToCellReference joins them back.
 */
using System;

namespace MELSALIO.Common.ExcelLibray
{
    /// <summary>
    /// Conversions between cell references ("C4") and row/column indexes (1-based).
    /// </summary>
    public static class SLConvert
    {
        /// <summary>
        /// Column index of a cell reference or column name: "C4" and "C" give 3, "AA1" gives 27.
        /// </summary>
        public static int ToColumnIndex(string cellReference)
        {
            int column = 0;
            foreach (char character in cellReference)
            {
                if (!char.IsLetter(character))
                {
                    break;
                }

                // Each letter shifts the running value one base-26 place: for "AB", A gives 1,
                // then B gives 1*26+2 = 28. Lowercase letters count the same as uppercase.
                column = (column * 26) + (char.ToUpperInvariant(character) - 'A' + 1);
            }

            // Reached when the text is empty or starts with a non-letter, such as "4".
            if (column == 0)
            {
                throw new ArgumentException("No column in cell reference \"" + cellReference + "\".", nameof(cellReference));
            }

            return column;
        }

        internal static string ToColumnName(int columnIndex)
        {
            string name = string.Empty;
            while (columnIndex > 0)
            {
                // Subtracting 1 first maps 1..26 onto A..Z: for 28, remainder 1 gives B, and 27/26
                // = 1 leaves A, giving "AB". An index of 0 or less gives an empty name.
                int remainder = (columnIndex - 1) % 26;
                name = (char)('A' + remainder) + name;
                columnIndex = (columnIndex - 1) / 26;
            }

            return name;
        }

        internal static string ToCellReference(int rowIndex, int columnIndex)
        {
            return ToColumnName(columnIndex) + rowIndex;
        }

        internal static void ToRowColumnIndex(string cellReference, out int rowIndex, out int columnIndex)
        {
            columnIndex = ToColumnIndex(cellReference);
            int letters = 0;
            while (letters < cellReference.Length && char.IsLetter(cellReference[letters]))
            {
                letters++;
            }

            // Everything after the letters must be an integer, so "C" alone or "C4x" makes
            // int.Parse throw.
            rowIndex = int.Parse(cellReference.Substring(letters));
        }
    }
}
