/*
 * Each test builds its input file in the temporary folder (Workbook.Configuration for workbooks,
 * V2File for XML, Workbook.NewFile for bare paths) and checks what a model's Load returns and
 * leaves in Data. Loading goes through AutoConfigurationOldModel unless a test aims at one
 * version's model. A saved file is read back by a new loader, not by the object that saved it. The
 * "Environment" collection keeps these tests from running in parallel with the others that use the
 * shared environment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.ViewModel;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.Tests;
using MELSALIO.PSxBuilder.Utilities;
using Xunit;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.Tests
{
    /// <summary>
    /// The automatic configuration loaded from its file formats: V2 (racks of the older sizer) and the workbook (as
    /// V3), through the file models (V1 picks the format by the file's version); the duplication of an area.
    /// </summary>
    [Collection("Environment")]
    public class FormatTests
    {
        /// <summary>
        /// One manager name for every model built here, loaders and savers alike.
        /// </summary>
        private const string ManagerName = "AutoConfiguration";

        public FormatTests()
        {
            // Only the work done by the Instance getter is wanted, so its value is discarded;
            // xUnit runs this constructor before every test.
            _ = TestBuilderEnvironment.Instance;
        }

        [Fact]
        public void WorkbookIsLoadedAsV3ThroughTheFileModel()
        {
            // The headers say "Main" and "Island 1", yet the areas are expected as "Local" and
            // "Distributed": each area's name comes from the sheet its header sits on.
            string file = Workbook.Configuration("BMEP582040", new[] { "Main" }, new[] { "Island 1" });

            var loader = new AutoConfigurationOldModel(ManagerName);
            Assert.True(loader.Load(file));

            var loaded = Assert.IsType<ControlUnitConfigurationModel>(loader.Data);
            Assert.Equal(new[] { "Local", "Distributed" }, loaded.Areas.Select(area => area.Name));
        }

        [Fact]
        public void V3IsSavedAndLoadedBackWithItsAreasAndCpu()
        {
            var loader = new AutoConfigurationOldModel(ManagerName);
            Assert.True(loader.Load(Workbook.Configuration("BMEP582040", new[] { "Main" }, new[] { "Island 1" })));
            var configuration = (ControlUnitConfigurationModel)loader.Data;
            // A fresh .xml path, so the reload reads the V3 save and not the workbook it came
            // from.
            string file = Workbook.NewFile(".xml");

            Assert.True(new AutoConfigurationOldModelV3(ManagerName, configuration).Save(file));
            var reloader = new AutoConfigurationOldModel(ManagerName);
            Assert.True(reloader.Load(file));

            var loaded = Assert.IsType<ControlUnitConfigurationModel>(reloader.Data);
            Assert.Equal("BMEP582040", loaded.CPUReference);
            Assert.Equal(configuration.Areas.Select(area => area.Name), loaded.Areas.Select(area => area.Name));
        }

        [Fact]
        public void V2IsLoadedWithItsRemoteAreas()
        {
            // Three racks; the expected count of 2 remote areas matches the two cabinets not named
            // "Local".
            string file = V2File("02.00", "Local", "remote 1", "remote 3");

            var model = new AutoConfigurationOldModelV2(ManagerName);
            Assert.True(model.Load(file));

            Assert.Equal("BMXP342020", model.Data.CPU.Reference);
            Assert.Equal(2, model.RemoteAreaNumber);
        }

        [Fact]
        public void V2OfAnotherVersionIsRefused()
        {
            Assert.False(new AutoConfigurationOldModelV2(ManagerName).Load(V2File("01.00", "Local")));
        }

        [Fact]
        public void FileThatIsNeitherXmlNorWorkbookIsRefused()
        {
            string file = Workbook.NewFile(".txt");
            File.WriteAllText(file, "AutoConfiguration");

            var loader = new AutoConfigurationOldModel(ManagerName);
            Assert.False(loader.Load(file));
            // A refused file leaves Data null rather than partly filled.
            Assert.Null(loader.Data);
        }

        [Fact]
        public void DuplicatedAreaGetsANameOfItsOwn()
        {
            var model = new AutomaticConfigurationModel();
            model.New();
            IAreaConfiguration local = model.Data.GetLocalArea();

            IAreaConfiguration copy = model.DuplicateArea(local);

            // Name holds the area kind, which the copy shares with the original, while AreaName
            // must differ.
            Assert.Equal(local.Name, copy.Name);
            Assert.NotEqual(local.AreaName, copy.AreaName);
            // The copy is not added by the duplication itself.
            Assert.DoesNotContain(copy, model.Data.Areas);
        }

        private static string V2File(string version, params string[] cabinets)
        {
            // The CPU reference is fixed to the one V2IsLoadedWithItsRemoteAreas expects, and one
            // Rack is made for each cabinet name, in order.
            var data = new AutoConfigurationV2
            {
                Version = version,
                CPU = new CPU { Reference = "BMXP342020" },
                IODefinition = new IODefinition
                {
                    Rack = cabinets.Select(name => new Rack { Cabinet = new Cabinet { Name = name } }).ToList()
                }
            };

            string file = Workbook.NewFile(".xml");
            using (var stream = File.Create(file))
            {
                new XmlSerializer(typeof(AutoConfigurationV2)).Serialize(stream, data);
            }
            return file;
        }
    }
}
