namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    /// <summary>
    /// Formats BOMExport writes: MySE and Preissoft text lists, and the PSx Builder workbook.
    /// </summary>
    public enum BOMExportFormat
    {
        MySE,
        Preissoft,
        PSxBuilder
    }
}
