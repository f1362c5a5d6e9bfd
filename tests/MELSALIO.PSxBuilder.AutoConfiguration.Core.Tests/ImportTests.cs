using System.IO;
using System.Linq;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using Xunit;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.Tests
{
    /// <summary>
    /// An automatic configuration imported from a configuration workbook, on the areas of the shipped catalog.
    /// </summary>
    [Collection("Environment")]
    public class ImportTests
    {
        [Fact]
        public void WorkbookGivesTheVersionTheCpuAndOneAreaPerColumnGroup()
        {
            string file = Workbook.Configuration("BMEP582040", new[] { "Main", "Remote 1", "Remote 2" }, new[] { "Island 1" });

            ControlUnitConfigurationModel configuration = ImportXLSX.ImportXlsxFile(file);

            Assert.NotNull(configuration);
            // The hidden sheet's "03.00", held as a version number.
            Assert.Equal("3.0", configuration.Version);
            Assert.Equal("BMEP582040", configuration.CPUReference);
            // The first column group is the local area, the next ones remote areas, then the distributed sheet's.
            Assert.Equal(new[] { "Local", "Remote", "Remote", "Distributed" }, configuration.Areas.Select(area => area.Name));
            Assert.IsAssignableFrom<ILocalAreaConfiguration>(configuration.Areas.First());
            Assert.IsAssignableFrom<IDistributedAreaConfiguration>(configuration.Areas.Last());
        }

        [Fact]
        public void SheetsWithoutAreasGiveAnEmptyConfiguration()
        {
            string file = Workbook.Configuration("BMXP342020", new string[0], new string[0]);

            ControlUnitConfigurationModel configuration = ImportXLSX.ImportXlsxFile(file);

            // No header is no failure. The CPU cell is read but not kept: the control unit holds its CPU in the local
            // area, and there is none.
            Assert.NotNull(configuration);
            Assert.Empty(configuration.Areas);
        }

        [Fact]
        public void FileThatIsNoWorkbookGivesNoConfiguration()
        {
            string file = Workbook.NewFile(".xlsx");
            File.WriteAllText(file, "not a workbook");

            Assert.Null(ImportXLSX.ImportXlsxFile(file));
            Assert.Null(ImportXLSX.ImportXlsxFile(Workbook.NewFile(".xlsx")));
        }
    }
}
