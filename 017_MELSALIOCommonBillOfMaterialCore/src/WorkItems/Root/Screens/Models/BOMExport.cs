/*
 * Routes a bill-of-material export to one of three exporters chosen by format. The constructor
 * builds all three up front and gives each the same price-visibility delegate and the same
 * BOMModel. Only the XLSXExporter also receives the setup data. Export then selects one exporter
 * by enum value and returns that exporter's result.
 */
using System;
using System.Windows;

using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens;
using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models;
using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.Common.ProductCatalog.PriceManagement;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Resources.BillOfMaterial;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    public sealed class BOMExport
    {
        private XLSXExporter _xlsxExporter;
        private MySEExporter _mySEExporter;
        private PreissoftExporter _preissoftExporter;

        public BOMExport(BillOfMaterialSetupDataModel setup, BOMModel model, ExportDelegate arePricesVisibleDelegate)
        {
            _xlsxExporter = new XLSXExporter(setup, arePricesVisibleDelegate);
            _mySEExporter = new MySEExporter(arePricesVisibleDelegate);
            _preissoftExporter = new PreissoftExporter(arePricesVisibleDelegate);

            // Models are assigned after construction, so all three exporters share one model
            // instance.
            _xlsxExporter.Model = model;
            _mySEExporter.Model = model;
            _preissoftExporter.Model = model;
        }

        public bool Export(String filePath, BOMExportFormat format)
        {
            // Stays false only when the chosen exporter itself reports failure, since unknown
            // formats throw.
            bool success = false;

            switch (format)
            {
                case BOMExportFormat.MySE:
                    success = _mySEExporter.DoExport(filePath);
                    break;

                case BOMExportFormat.Preissoft:
                    success = _preissoftExporter.DoExport(filePath);
                    break;

                // The PSxBuilder format is handled by the XLSXExporter and has no dedicated
                // exporter.
                case BOMExportFormat.PSxBuilder:
                    success = _xlsxExporter.DoExport(filePath);
                    break;

                // Any other value, including an undefined integer cast to the enum, throws instead
                // of returning false.
                default:
                    throw new ArgumentException("Invalid export format", "format");
            }

            return success;
        }
    }
}
