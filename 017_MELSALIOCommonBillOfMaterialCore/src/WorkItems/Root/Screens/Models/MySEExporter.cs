/*
 * Writes the bill of material as plain text with one "reference;total quantity" line per distinct
 * item, regardless of price visibility.
 */
using DocumentFormat.OpenXml.Packaging;
using System.IO;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    public class MySEExporter : BOMExporterBase
    {
        public MySEExporter(ExportDelegate arePricesVisibleDelegate)
            :base(arePricesVisibleDelegate)
        { }

        public override bool DoExport(string filePath)
        {
            // File.CreateText overwrites any existing file. Model must be set before the call, and
            // the result is true whenever no exception escapes.
            using (TextWriter writer = File.CreateText(filePath))
            {
                foreach (var item in Model.Data.RootItem.DistinctItems)
                {
                    // Example: reference "R5" with total quantity 4 is written as "R5;4".
                    writer.WriteLine($"{item.Reference};{item.TotalQuantity}");
                }
            }

            return true;
        }
    }
}
