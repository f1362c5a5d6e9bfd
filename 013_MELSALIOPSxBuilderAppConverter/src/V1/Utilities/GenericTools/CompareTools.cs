/*
 * Compares two-part version strings of the form "XX.XX" and tests file names for .xml or .xlsx
 * endings. Both version comparers first check each string with CheckVersionFormat and return false
 * for any malformed input. A false result therefore does not tell "not equal" or "not lower" apart
 * from "invalid".
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.GenericTools
{
    public class CompareTools
    {
        #region Constants
        private const String XML_EXTENSION = ".xml";
        private const String XLSX_EXTENSION = ".xlsx";
        #endregion

        #region Methods

        /// <summary>
        /// Compares the two-character segments as text once both strings pass the format check.
        /// "01.05" equals "01.05", but "1.05" fails the check and yields false.
        /// </summary>
        public static Boolean IsVersion1EqualsVersion2(String V1, String V2)
        {
            if ((CheckVersionFormat(V1) && CheckVersionFormat(V2)))
            {
                return (V1.Substring(0, 2).Equals(V2.Substring(0, 2)) && V1.Substring(3, 2).Equals(V2.Substring(3, 2)));
            }
            else
            {
                return false;
            }
        }

        public static Boolean IsVersion1LowerVersion2(String V1, String V2)
        {
            if ((CheckVersionFormat(V1) && CheckVersionFormat(V2)))
            {
                int iV1FirstSegment = 0;
                int.TryParse(V1.Substring(0, 2), out iV1FirstSegment);
                int iV1SecondSegment = 0;
                int.TryParse(V1.Substring(3, 2), out iV1SecondSegment);

                int iV2FirstSegment = 0;
                int.TryParse(V2.Substring(0, 2), out iV2FirstSegment);
                int iV2SecondSegment = 0;
                int.TryParse(V2.Substring(3, 2), out iV2SecondSegment);

                // Orders by the first segment, then by the second. "01.09" against "01.10" gives 1
                // == 1 and 9 < 10, so true; equal versions give false.
                return (iV1FirstSegment < iV2FirstSegment || (iV1FirstSegment == iV2FirstSegment && iV1SecondSegment < iV2SecondSegment));
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The suffix match is case-sensitive, so "DATA.XML" returns false.
        /// </summary>
        public static Boolean IsXmlFile(String Filename)
        {
            return Filename.EndsWith(XML_EXTENSION);
        }

        public static Boolean IsXlsxFile(String Filename)
        {
            return Filename.EndsWith(XLSX_EXTENSION);
        }

        /// <summary>
        /// Accepts exactly five characters with "." at index 2 and both two-character groups
        /// parsing to 0–99. "10.02" passes; "10-02" and "100.2" fail.
        /// </summary>
        private static Boolean CheckVersionFormat(String Version)
        {
            int testInt = 0;

            // Correct format
            if (Version.Length != "XX.XX".Length)
                return false;

            // Separator is OK
            if (!Version.Substring(2, 1).Equals("."))
                return false;

            // First group is an int 
            if (!int.TryParse(Version.Substring(0, 2), out testInt))
                return false;

            //test int represents 0 <= ... >99
            if (testInt < 0 || testInt > 99)
                return false;

            // Second group is an int on 2 digits
            if (!int.TryParse(Version.Substring(3, 2), out testInt))
                return false;

            //test int represents 0 <= ... >99
            if (testInt < 0 || testInt > 99)
                return false;

            return true;
        }
        #endregion
    }
}
