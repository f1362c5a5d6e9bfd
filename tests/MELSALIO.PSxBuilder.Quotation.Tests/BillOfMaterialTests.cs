using System.IO;
using System.Linq;
using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.PriceManagement;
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
    public class BillOfMaterialTests
    {
        private readonly BuilderEnvironment _env = TestBuilderEnvironment.Instance;

        /// <summary>
        /// The program has one plant, one quotation and one bill: a bill left from another test would take the same
        /// item tree and set its own user data on it, a plant left from another test would announce its own plant
        /// (the models never leave the bus). The quotation is kept for its subscription.
        /// </summary>
        private static readonly BOMModel BillOfMaterial = new BOMModel();

        private static readonly QuotationModel Quotation = new QuotationModel();

        private static readonly PlantModel Plant = new PlantModel();

        /// <summary>
        /// A control unit "Line1" whose area holds one rack with two discrete input modules.
        /// </summary>
        private Conf_Rack NewPlant(string area)
        {
            var rack = new Conf_Rack { Ref = "BMXXBP0800" };
            rack.Module.Add(new Conf_Module { Ref = "BMXDDI1602" });
            rack.Module.Add(new Conf_Module { Ref = "BMXDDI1602" });
            var drop = new Conf_Drop { AreaName = area };
            drop.Rack.Add(rack);
            var bus = new Conf_Bus();
            bus.Drop.Add(drop);
            var configuration = new ConfigurationV3();
            configuration.Bus.Add(bus);

            _env.CreateNewWorkspace();
            Plant.DataModel.ResetPlant();
            Plant.DataModel.AddControlUnit(new ControlUnitDataModel { Name = "Line1", OldConfiguration = configuration });
            return rack;
        }

        [Fact]
        public void QuotedPlantIsListedAndExportedToTheWorkbook()
        {
            this.NewPlant("Hall");
            // The shipped price list, as the bill loads it with the project.
            BillOfMaterial.Data.LoadPrices(FILE_TYPE.PRICE_FILE);
            // The export the list (BOMViewModel, whose grid interface needs WPF) makes over the bill and its setup.
            var export = new BOMExport(BillOfMaterial.SetupModel.Data, BillOfMaterial, () => !BillOfMaterial.SetupModel.Data.ArePriceHidden);
            string file = Path.Combine(_env.SavedApplicationsDirectoryPath, "Plant 1.xlsx");

            Plant.RaisePlantUpdate();

            Assert.True(export.Export(file, BOMExportFormat.PSxBuilder));

            SLDocument workbook = new SLDocument(file);
            workbook.SelectWorksheet("BOM by reference");
            Assert.Equal(new[] { "1;BMXXBP0800;230", "2;BMXDDI1602;260" },
                Enumerable.Range(4, 2).Select(row => workbook.GetCellValueAsString(row, 1) + ";" + workbook.GetCellValueAsString(row, 2) + ";" + workbook.GetCellValueAsString(row, 4)).ToArray());
            workbook.SelectWorksheet("Project summary");
            Assert.Equal("Line1", workbook.GetCellValueAsString(4, 2));
            // The local digital inputs the two 16-channel modules give.
            Assert.Equal("32", workbook.GetCellValueAsString(9, 4));
        }

        [Fact]
        public void PriceHidingOfOneSetupLeavesANewSetupShowingPrices()
        {
            var setup = new BillOfMaterialSetupModel();
            setup.Data.ArePriceHidden = true;

            Assert.False(new BillOfMaterialSetupModel().Data.ArePriceHidden);
            Assert.False(BillOfMaterialSetupModel.Default.ArePriceHidden);
        }

        /// <summary>
        /// The spare count the user gave a product of the bill is kept when the plant changes and the quotation
        /// rebuilds the bill.
        /// </summary>
        [Fact]
        public void SpareCountIsKeptWhenThePlantIsQuotedAgain()
        {
            Conf_Rack rack = this.NewPlant("Store");
            Plant.RaisePlantUpdate();
            Product("BMXDDI1602").Spare = 1;

            rack.Module.Add(new Conf_Module { Ref = "BMXDDO1602" });
            Plant.RaisePlantUpdate();

            Assert.Equal(1, Product("BMXDDI1602").Spare);
            Assert.Equal(0, Product("BMXDDO1602").Spare);
        }

        private static IItem Product(string reference)
        {
            IItem unit = Assert.Single(BillOfMaterial.Data.RootItem.Items);
            IItem area = Assert.Single(unit.Items);
            return area.Items.Single(item => item.Reference == reference);
        }
    }
}
