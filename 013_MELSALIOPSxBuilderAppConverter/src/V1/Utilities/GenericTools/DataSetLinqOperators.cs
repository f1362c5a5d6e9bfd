using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.GenericTools
{
    // Implements methods that convert typed
    // sequences into untyped data tables.
    public static class DataSetLinqOperators
    {
        // Execute a query and place the results into a 
        // table. The type of the table is inferred from
        // the query results. Creates a new table.
        public static DataTable FillDataTable<T>(this IEnumerable<T> source)
        {
            // Null table and options leave both choices to the shredder.
            ObjectShredder<T> shredder = new ObjectShredder<T>();
            return shredder.Shred(source, null, null);
        }

        // Execute a query and place the results into a 
        // table. The type of the table is inferred from
        // the query results. You can specify the table
        // or options, or both.
        public static DataTable FillDataTable<T>(this IEnumerable<T> source, DataTable table, LoadOption? options)
        {
            // Create a shredder for the specified type,
            // and do the shredding.
            ObjectShredder<T> shredder = new ObjectShredder<T>();
            // Table and options pass through unchanged, and either may be null.
            return shredder.Shred(source, table, options);
        }
    }
}
