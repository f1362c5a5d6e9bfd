using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using Xunit;

namespace MELSALIO.Common.Tests
{
    /// <summary>
    /// A bill of materials exported in each format (MySE and Preissoft lists, the PSx Builder workbook from the
    /// Default_BOM.xlsx template) and read back.
    /// </summary>
    public class BomExportTests
    {
        private readonly TestEnvironment _env = TestEnvironment.Instance;

        /// <summary>
        /// Exports a bill of a processor and three input modules of one area (the root and the area are
        /// groups without reference, as the quotation builds them), without prices.
        /// </summary>
        private void Export(string file, BOMExportFormat format)
        {
            BOMModel model = new BOMModel();
            try
            {
                // The root and the area have no reference; neither gives a line in any of the
                // exported lists.
                Item root = new Item { Quantity = 1 };
                Item area = new Item { Quantity = 1, Location = "Local" };
                area.AddItem(new Item { Reference = "BMXP342020", Description = "Processor", Quantity = 1 });
                area.AddItem(new Item { Reference = "BMXDDI1602", Description = "Discrete input", Quantity = 3 });
                root.AddItem(area);
                model.Data.AddItem(root);
                // The workbook reads the plant: only the control unit listing and count answer
                // here, so an export touching any other member throws.
                model.Data.Plant = new PlantWithoutControlUnit();

                Assert.True(new BOMExport(new BillOfMaterialSetupDataModel(), model, () => false).Export(file, format));
            }
            finally
            {
                // The bill listens to the price manager until disposed.
                model.Data.Dispose();
            }
        }

        [Fact]
        public void MySEListHasOneLinePerReferenceWithItsQuantity()
        {
            string file = this._env.NewFile(".txt");

            this.Export(file, BOMExportFormat.MySE);

            // One line per referenced item, in the order added, as reference;quantity.
            Assert.Equal(new[] { "BMXP342020;1", "BMXDDI1602;3" }, File.ReadAllLines(file));
        }

        [Fact]
        public void PreissoftListAddsTheDescription()
        {
            string file = this._env.NewFile(".txt");

            this.Export(file, BOMExportFormat.Preissoft);

            Assert.Equal(new[] { "BMXP342020;Processor;1", "BMXDDI1602;Discrete input;3" }, File.ReadAllLines(file));
        }

        [Fact]
        public void PSxBuilderWorkbookListsTheBillByReference()
        {
            string file = this._env.NewFile(".xlsx");

            this.Export(file, BOMExportFormat.PSxBuilder);

            SLDocument workbook = new SLDocument(file);
            workbook.SelectWorksheet("BOM by reference");
            // The items are on rows 4 and 5, with quantity, reference and description in columns 1
            // to 3.
            List<string> rows = Enumerable.Range(4, 2)
                .Select(row => workbook.GetCellValueAsString(row, 1) + ";" + workbook.GetCellValueAsString(row, 2) + ";" + workbook.GetCellValueAsString(row, 3))
                .ToList();
            // Each row reads quantity;reference;description, e.g. 3 discrete input modules give
            // "3;BMXDDI1602;Discrete input".
            Assert.Equal(new[] { "1;BMXP342020;Processor", "3;BMXDDI1602;Discrete input" }, rows);
        }

        /// <summary>
        /// The plant the workbook's project summary reads: here one without control unit.
        /// </summary>
        private sealed class PlantWithoutControlUnit : DataModelBaseWithDynamicPropertyList, IPlant
        {
            public string Name { get; set; }

            public IControlNetwork ControlNetwork { get; set; }

            public ISoftwareConfiguration SoftwareConfiguration { get; set; }

            public List<IControlUnit> ControlUnits { get; } = new List<IControlUnit>();

            public List<IControlUnitFileInfo> ControlUnitManifests { get; set; }

            public PlantUpdatedDelegate PlantUpdatedDelegate { get; set; }

            public void RaisePlantUpdate() { throw new NotSupportedException(); }

            public string GenerateUniqueName() { throw new NotSupportedException(); }

            public void RenamePlant(string newName) { throw new NotSupportedException(); }

            public void ResetPlant() { throw new NotSupportedException(); }

            public bool AddControlUnit(IControlUnit controlUnit, IControlUnitFileInfo fileInfo = null, string directory = null) { throw new NotSupportedException(); }

            public bool UpdateControlUnit(IControlUnit oldControlUnit, IControlUnit newControlUnit) { throw new NotSupportedException(); }

            public void RemoveControlUnit(IControlUnit controlUnit) { throw new NotSupportedException(); }

            public void UpdateStatistics() { throw new NotSupportedException(); }

            public IConfigurationStatistics GetControlUnitStatistics(IControlUnit controlUnit) { throw new NotSupportedException(); }

            public IConfigurationStatistics UpdateControlUnitStatistics(IControlUnit controlUnit, bool inGeneration = false) { throw new NotSupportedException(); }

            public IEnumerable<IControlUnit> GetControlUnits() { return this.ControlUnits; }

            public int GetControlUnitCount() { return this.ControlUnits.Count; }

            public bool RenameControlUnit(string oldName, string newName) { throw new NotSupportedException(); }
        }
    }
}
