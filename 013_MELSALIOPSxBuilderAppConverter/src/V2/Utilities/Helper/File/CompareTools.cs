/*
 * Static checks on file names and on version strings of the exact form two digits, a dot, two
 * digits. Both version comparisons first validate each string with CheckVersionFormat and return
 * false when either is malformed. A false result therefore does not tell "unequal" or "not lower"
 * apart from "invalid input".
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    public class CompareTools
    {
        private const string XML_EXTENSION = ".xml";
        private const string XLSX_EXTENSION = ".xlsx";

        public static bool IsVersion1EqualsVersion2(string V1, string V2)
        {
            if (CheckVersionFormat(V1) && CheckVersionFormat(V2))
            {
                // Compares the two-character major part and the two-character minor part as text,
                // skipping the dot at index 2.
                return (V1.Substring(0, 2).Equals(V2.Substring(0, 2))
                        && V1.Substring(3, 2).Equals(V2.Substring(3, 2)));
            }
            else
                return false;
        }

        public static bool IsVersion1LowerVersion2(string V1, string V2)
        {
            if (CheckVersionFormat(V1) && CheckVersionFormat(V2))
            {
                int V1_major = 0;
                int.TryParse(V1.Substring(0, 2), out V1_major);
                int V1_minor = 0;
                int.TryParse(V1.Substring(3, 2), out V1_minor);
                int V2_major = 0;
                int.TryParse(V2.Substring(0, 2), out V2_major);
                int V2_minor = 0;
                int.TryParse(V2.Substring(3, 2), out V2_minor);

                // Orders by major, then by minor: "02.09" is lower than "02.10" because the majors
                // tie at 2 and 9 < 10, while "03.00" is not lower than "02.99".
                return (V1_major < V2_major
                            || (V1_major == V2_major && V1_minor < V2_minor));
            }
            else
                return false;
        }

        public static bool IsXmlFile(string Filename)
        {
            // EndsWith(string) is case-sensitive, so a name ending in ".XML" returns false.
            return Filename.EndsWith(XML_EXTENSION);
        }

        public static bool IsXlsxFile(string Filename)
        {
            return Filename.EndsWith(XLSX_EXTENSION);
        }


        private static bool CheckVersionFormat(string Version)
        {
            // The length must be exactly 5, so "1.2" or "01.002" is rejected before any parsing.
            if (Version.Length != "XX.XX".Length) return false;
            if (!(Version.Substring(2, 1).Equals("."))) return false;

            int value = 0;
            if (!int.TryParse(Version.Substring(0, 2), out value)) return false;
            if ((value < 0) | (value > 99)) return false;
            if (!int.TryParse(Version.Substring(3, 2), out value)) return false;
            if ((value < 0) | (value > 99)) return false;

            return true;
        }

    }
}
