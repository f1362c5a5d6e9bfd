/*
 * Normalizes product references by dropping a trailing version suffix, and converts between
 * compact references and space-separated part numbers.
 */
using System;

namespace MELSALIO.PSxBuilder.Utilities
{
    public class StringTool
    {
        public static string RemoveVersionFromReference(string reference)
        {
            if (reference == null)
            {
                return null;
            }
            string refDclassCleaned = reference.Trim().ToLowerInvariant();
            // After trimming and lowercasing, only the text from the last dot onward is dropped,
            // so " BMX.CPS.01 " becomes "bmx.cps". A string without a dot is kept whole.
            int lastIndex = refDclassCleaned.LastIndexOf('.');
            if (lastIndex != -1)
            {
                refDclassCleaned = refDclassCleaned.Substring(0, lastIndex);
            }
            return refDclassCleaned;
        }

        /// <summary>
        /// Converts a reference to part number
        /// </summary>
        public static string ConvertReferenceToPartNumber(string Ref)
        {
            string partNumber = Ref.Replace(" ", "");

            // Inserting at 6 first keeps index 3 valid: "BMXCPS3540" becomes "BMX CPS 3540". Input
            // shorter than six characters after removing spaces throws.
            return partNumber.Insert(6, " ").Insert(3, " ");
        }

        /// <summary>
        /// Converts a partNumber to reference
        /// </summary>
        public static string ConvertPartNumberToReference(string Ref)
        {
            return Ref.Replace(" ", "");
        }
    }
}
