using System.IO;
using System.Linq;
using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Tests;
using MELSALIO.PSxBuilder.Utilities;
using Xunit;

namespace MELSALIO.PSxBuilder.Quotation.Tests
{
    /// <summary>
    /// Quotation to bill of material with export: the plant edition's model (020 PlantModel) announces the plant,
    /// the quotation (028 QuotationModel) rebuilds its item hierarchy and sends it to the bill of material (017
    /// BOMModel), whose export (BOMExport, as the list BOMViewModel makes it) writes the PSx Builder workbook from the
    /// Default_BOM.xlsx template where the program's ResourcesPath points.
    /// </summary>
    [Collection("Environment")]
    public class BillOfMaterialExportTests
    {
        private readonly BuilderEnvironment _env = TestBuilderEnvironment.Instance;

        [Fact]
        public void QuotedPlantIsListedAndExportedToTheWorkbook()
        {
            var rack = new Conf_Rack { Ref = "BMXXBP0800" };
            rack.Module.Add(new Conf_Module { Ref = "BMXDDI1602" });
            rack.Module.Add(new Conf_Module { Ref = "BMXDDI1602" });
            var drop = new Conf_Drop { AreaName = "Hall" };
            drop.Rack.Add(rack);
            var bus = new Conf_Bus();
            bus.Drop.Add(drop);
            var configuration = new ConfigurationV3();
            configuration.Bus.Add(bus);

            _env.CreateNewWorkspace();
            var plant = new PlantModel();
            plant.DataModel.AddControlUnit(new ControlUnitDataModel { Name = "Line1", OldConfiguration = configuration });
            var billOfMaterial = new BOMModel();
            // The export the list (BOMViewModel, whose grid interface needs WPF) makes over the bill and its setup.
            var export = new BOMExport(billOfMaterial.SetupModel.Data, billOfMaterial, () => !billOfMaterial.SetupModel.Data.ArePriceHidden);
            var quotation = new QuotationModel();
            string file = Path.Combine(_env.SavedApplicationsDirectoryPath, "Plant 1.xlsx");
            try
            {
                plant.RaisePlantUpdate();

                Assert.True(export.Export(file, BOMExportFormat.PSxBuilder));
            }
            finally
            {
                // The bill listens to the price manager until disposed.
                billOfMaterial.Data.Dispose();
            }

            SLDocument workbook = new SLDocument(file);
            workbook.SelectWorksheet("BOM by reference");
            Assert.Equal(new[] { "1;BMXXBP0800", "2;BMXDDI1602" },
                Enumerable.Range(4, 2).Select(row => workbook.GetCellValueAsString(row, 1) + ";" + workbook.GetCellValueAsString(row, 2)).ToArray());
            workbook.SelectWorksheet("Project summary");
            Assert.Equal("Line1", workbook.GetCellValueAsString(4, 2));
        }
    }
}
