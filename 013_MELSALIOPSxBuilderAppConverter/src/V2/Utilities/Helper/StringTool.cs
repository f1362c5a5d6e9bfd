using System;
using System.Windows;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper
{
    public class StringTool

        {
        /// <summary>
        /// Trims, lowercases and cuts from the last dot on, so " Abc.2 " gives "abc". A value with
        /// no dot is only trimmed and lowercased, and null gives null.
        /// </summary>
        public static string RemoveVersionFromReference(string reference)
            {
            if (reference != null)
                {
                string trimmedNewVersion = reference.Trim().ToLowerInvariant();
                int lastDotIndex = trimmedNewVersion.LastIndexOf('.');
                if (lastDotIndex != -1)
                    {
                    trimmedNewVersion = trimmedNewVersion.Substring(0, lastDotIndex);
                    }
                return trimmedNewVersion;
                }
            return null;
            }
    
        public static string ConvertReferenceToPartNumber(string Ref)
            {
            // Inserting at 6 before 3 keeps index 6 pointing into unspaced text: "ABC123456" gives
            // "ABC 123 456". Fewer than 6 characters left after removing spaces throws.
            return Ref.Replace(" ", "").Insert(6, " ").Insert(3, " ");
            }
        
        public static string ConvertPartNumberToReference(string Ref)
            {
            return Ref.Replace(" ", "");
            }
        }
}
