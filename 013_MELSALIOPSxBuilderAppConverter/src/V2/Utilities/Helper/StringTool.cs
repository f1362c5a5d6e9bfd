/*
 * Helpers that normalize references: dropping a trailing dot suffix and converting between spaced
 * part numbers and compact references.
 */
using System;
using System.Windows;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper
{
    public class StringTool

        {
        public static string RemoveVersionFromReference(string reference)
            {
            if (reference != null)
                {
                // Example: " Abc.12 " becomes "abc"; input without a dot is only trimmed and
                // lowercased, and null returns null.
                string trimmedReference = reference.Trim().ToLowerInvariant();
                int lastDotIndex = trimmedReference.LastIndexOf('.');
                if (lastDotIndex != -1)
                    {
                    trimmedReference = trimmedReference.Substring(0, lastDotIndex);
                    }
                return trimmedReference;
                }
            return null;
            }
    
        public static string ConvertReferenceToPartNumber(string Ref)
            {
            // Spaces are removed, then one is inserted at index 6 and another at index 3, so
            // "123456789" becomes "123 456 789"; input shorter than six characters makes Insert
            // throw.
            return Ref.Replace(" ", "").Insert(6, " ").Insert(3, " ");
            }
        
        public static string ConvertPartNumberToReference(string Ref)
            {
            return Ref.Replace(" ", "");
            }
        }
}
