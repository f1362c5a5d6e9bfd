using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace AppConverter.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void TestStep_AnswersOneForTheV1Sample()
        {
            using (var run = new ConverterRun())
            {
                var workspace = run.CopySample();

                Assert.Equal(1, run.Run("-t", workspace));
                Assert.Contains("File version is too low", run.Output);
                Assert.DoesNotContain("Unhandled Exception", run.Output);
                // The test step leaves the project as it was.
                Assert.Contains("<Version>01.00</Version>", File.ReadAllText(Path.Combine(workspace, "Project", "Plant.xml")));
            }
        }

        [Fact]
        public void Convert_WritesAV2ProjectThatNeedsNoFurtherConversion()
        {
            using (var run = new ConverterRun())
            {
                var workspace = run.CopySample();
                var archive = Path.Combine(run.Folder, "converted.psx");

                Assert.Equal(1, run.Run("-c", workspace, archive));
                Assert.DoesNotContain("Unhandled Exception", run.Output);

                var project = Path.Combine(workspace, "Project");
                var plant = XDocument.Load(Path.Combine(project, "Plant.xml")).Root;
                Assert.Equal("02.00", (string)plant.Attribute("Version"));
                Assert.Equal("Sample plant", (string)plant.Element("Name"));
                var units = plant.Element("ControlUnits").Elements("ControlUnit").ToList();
                Assert.Equal(new[] { "Line 1", "Line 2" }, units.Select(u => (string)u.Attribute("Name")));

                // Each unit's automatic configuration keeps its processor and its areas.
                var first = XDocument.Load(Path.Combine(project, (string)units[0].Attribute("Directory"), "ApplicationUnity_Exported.xap")).Root;
                var second = XDocument.Load(Path.Combine(project, (string)units[1].Attribute("Directory"), "ApplicationUnity_Exported.xap")).Root;
                Assert.Equal("BMXP342020", CpuReference(first));
                Assert.Equal("BMEP582040", CpuReference(second));
                Assert.Single(first.Elements("Local"));
                Assert.Empty(first.Elements("Remote"));
                Assert.Single(second.Elements("Remote"));
                // Each area keeps its name (a string field's value).
                Assert.Equal(new[] { "Filling rack", "Packing rack", "Palletizer drop" },
                             new[] { first, second }.SelectMany(c => c.Descendants("String").Where(f => (string)f.Attribute("Name") == "Name"))
                                                    .Select(f => (string)f.Attribute("Value")));

                var description = XDocument.Load(Path.Combine(project, "ProjectDescription.xml")).Root;
                Assert.Equal("Bottling plant", (string)description.Element("Project").Attribute("Name"));
                // The bill of materials is rebuilt from the plant: each control unit's edition configuration lists its
                // products per area, as the V1 BOM.xml did.
                Assert.Equal(new[] { "Line 1/Filling rack/BMXCPS2000 x1", "Line 1/Filling rack/BMXP342020 x1", "Line 1/Filling rack/BMXDDI1602 x2",
                                     "Line 2/Packing rack/BMEP582040 x1", "Line 2/Palletizer drop/BMXDDO1602 x1" },
                             BomLines(XDocument.Load(Path.Combine(project, "BOM.xml")).Root));
                // The originals are kept beside the converted project.
                Assert.True(File.Exists(Path.Combine(workspace, "Temporary", "V1", "Plant.xml")));
                Assert.True(new FileInfo(archive).Length > 0);

                Assert.Equal(0, run.Run("-t", workspace));
                Assert.DoesNotContain("Unhandled Exception", run.Output);
            }
        }

        [Fact]
        public void Convert_WithoutAProjectDescription_StillConvertsThePlant()
        {
            using (var run = new ConverterRun())
            {
                var workspace = run.CopySample();
                File.Delete(Path.Combine(workspace, "Project", "ProjectDescription.xml"));

                Assert.Equal(1, run.Run("-c", workspace, Path.Combine(run.Folder, "converted.psx")));
                Assert.DoesNotContain("Unhandled Exception", run.Output);
                var plant = XDocument.Load(Path.Combine(workspace, "Project", "Plant.xml")).Root;
                Assert.Equal("02.00", (string)plant.Attribute("Version"));
            }
        }

        private static string[] BomLines(XElement billOfMaterial)
        {
            return billOfMaterial.Descendants("Item")
                                 .Where(i => i.Attribute("Reference") != null)
                                 .Select(i => string.Join("/", i.Ancestors("Item").Select(a => (string)a.Attribute("Location")).Where(l => l != null).Reverse())
                                              + "/" + (string)i.Attribute("Reference") + " x" + ((int?)i.Attribute("Quantity") ?? 1))
                                 .ToArray();
        }

        private static string CpuReference(XElement configuration)
        {
            return configuration.Descendants("ProductPackageSelectionFieldModel")
                                .Where(f => (string)f.Attribute("Name") == "CPU")
                                .Select(f => (string)f.Attribute("Reference"))
                                .Single();
        }
    }
}
