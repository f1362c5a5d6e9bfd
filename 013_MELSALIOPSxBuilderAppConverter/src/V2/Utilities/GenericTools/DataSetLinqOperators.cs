/*
 * Extension methods that build a DataTable from any sequence by passing it to
 * ObjectShredder<T>.Shred, either with no table and no load option or with caller-supplied ones.
 */
using System.Collections.Generic;
using System.Data;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.GenericTools
{
    public static class DataSetLinqOperators
    {
        public static DataTable FillDataTable<T>(this IEnumerable<T> source)
        {
            return new ObjectShredder<T>().Shred(source, null, null);
        }

        public static DataTable FillDataTable<T>(this IEnumerable<T> source, DataTable table, LoadOption? options)
        {
            return new ObjectShredder<T>().Shred(source, table, options);
        }
    }
}
