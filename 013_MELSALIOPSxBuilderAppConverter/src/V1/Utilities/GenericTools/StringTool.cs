namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.GenericTools
{
    public class StringTool
    {
        /// <summary>
        /// Remove the version from the reference.
        /// </summary>
        /// <param name="reference">The reference string to be processed</param>
        /// <returns>A reference without version or the input string if null.</returns>
        public static string RemoveVersionFromReference(string reference)
        {
            if (null != reference)
            {
                // Trims, lowercases and drops everything after the last dot: "ABC.02" becomes
                // "abc". Without a dot the whole normalized string is returned.
                string result = reference.Trim().ToLowerInvariant();
                int index = result.LastIndexOf('.');
                if (index != -1)
                {
                    result = result.Substring(0, index);
                }

                return result;
            }
            return null;
        }

        public static string ConvertReferenceToPartNumber(string Ref)
        {
            // Inserting at 6 first keeps index 3 valid: "ABC123DEF" becomes "ABC 123 DEF". Under 6
            // characters after removing spaces, Insert throws.
            return Ref.Replace(" ", "").Insert(6, " ").Insert(3, " ");
        }

        public static string ConvertPartNumberToReference(string Ref)
        {
            return Ref.Replace(" ", "");
        }
    }
}
