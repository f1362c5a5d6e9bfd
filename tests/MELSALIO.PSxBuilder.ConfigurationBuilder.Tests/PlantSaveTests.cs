/*
 * The test fills a fresh project with two renamed units, saves the plant model into the
 * environment's project folder and loads it with a new PlantModel, so only what was written can
 * come back.
 */
using System.Linq;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.Plant;
using Xunit;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Tests
{
    [Collection("Builder")]
    public class PlantSaveTests
    {
        private readonly BuilderFixture _fixture;

        public PlantSaveTests(BuilderFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// The plant index (Plant.xml) with its control-unit manifests; each unit's own files are written by the
        /// automatic-configuration and edition modules (018, 021) on the plant's "Save" requests.
        /// </summary>
        [Fact]
        public void PlantWithItsControlUnitsIsSavedAndLoadedBack()
        {
            ConfigurationBuilder builder = _fixture.Builder;
            _fixture.NewProject();
            IControlUnit first = builder.CreateControlUnit();
            builder.RenameControlUnit(first, "Line 1");
            IControlUnit second = builder.CreateControlUnit();
            builder.RenameControlUnit(second, "Line 2");

            // ProjectFolder is one folder for the whole collection; the load reads what this Save
            // has just written.
            string folder = _fixture.Environment.ProjectFolder;
            Assert.True(_fixture.PlantModel.Save(folder));

            var loaded = new PlantModel();
            Assert.True(loaded.Load(folder));

            // Units come back in creation order, with the names given by RenameControlUnit.
            Assert.Equal(new[] { "Line 1", "Line 2" }, loaded.DataModel.ControlUnits.Select(unit => unit.Name));
            Assert.Equal(
                builder.CurrentPlant.ControlUnitManifests.Select(manifest => manifest.Directory),
                loaded.DataModel.ControlUnitManifests.Select(manifest => manifest.Directory));
        }
    }
}
