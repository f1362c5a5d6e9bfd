/*
 * Swap exchanges two elements of an ObservableCollection in place, raising a change notification
 * for each assignment, and returns the same collection; equal indices leave it untouched.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.GenericTools
{
    public static class GeneralExtensions
    {
        public static IEnumerable<T> Swap<T>(this ObservableCollection<T> source, int index1, int index2)
        {
            if (index1 == index2)
                return source;

            T temp = source[index1];
            source[index1] = source[index2];
            source[index2] = temp;

            return source;
        }
    }
}
