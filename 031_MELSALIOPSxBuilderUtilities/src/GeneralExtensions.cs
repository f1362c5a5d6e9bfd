/*
 * Swaps two items of an ObservableCollection in place through its indexer and returns the same
 * collection. Equal indexes return it untouched, and an out-of-range index throws.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;

namespace MELSALIO.PSxBuilder.Utilities
{
    public static class GeneralExtensions
    {
      public static IEnumerable<T> Swap<T>(this ObservableCollection<T> source, int index1, int index2)
      {
          if (index1 == index2)
              return source;
          var aux = source[index1];
          source[index1] = source[index2];
          source[index2] = aux;
          return source;
      }
    }

}
