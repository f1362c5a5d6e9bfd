using System.IO;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models;
using MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Model;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Data;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Tests;
using MELSALIO.PSxBuilder.Utilities;
using Xunit;

namespace MELSALIO.PSxBuilder.Modules.Tests
{
    /// <summary>
    /// A project file (.psx, a zip of the project folder) through the tool's project model (022 PSxBuilderModel):
    /// the plant (020 PlantModel), the project information (026 ProjectInformationModel) and the bill of material
    /// (017 BOMModel) answer its requests.
    /// </summary>
    public class ProjectFileTests
    {
        private readonly BuilderEnvironment _env = TestBuilderEnvironment.Instance;

        [Fact]
        public void NewProjectFromTheTemplateIsSavedAsPsxAndOpenedAgain()
        {
            var plant = new PlantModel();
            var billOfMaterial = new BOMModel();
            var projectInformation = new ProjectInformationModel();
            var project = new PSxBuilderModel();

            // New: the template where ResourcesPath points, copied into a new workspace (as the business controller does).
            _env.CreateNewWorkspace();
            string newProject = Path.Combine(_env.ProjectBaseFolder, Constants.PLANT_PSX);
            File.Copy(Path.Combine(_env.ResourcesPath, Constants.DEFAULT_PLANT_PSX), newProject, true);
            Assert.True(project.Load(new FileEventArgs(newProject)).IsOperationSuccessful);
            Assert.NotNull(project.Data.Plant);

            string saved = Path.Combine(_env.SavedApplicationsDirectoryPath, "Plant 1" + ".psx");
            Assert.True(project.Save(new FileEventArgs(saved)).IsOperationSuccessful);
            Assert.True(File.Exists(saved));

            // Open: a new workspace, the archive unpacked into it and loaded by the editors again.
            _env.CreateNewWorkspace();
            Assert.False(File.Exists(Path.Combine(_env.ProjectFolder, Constants.PLANT_XML_FILE)));
            Assert.True(project.Load(new FileEventArgs(saved)).IsOperationSuccessful);
            Assert.True(File.Exists(Path.Combine(_env.ProjectFolder, Constants.PLANT_XML_FILE)));
            Assert.Same(plant.DataModel, project.Data.Plant);
            Assert.Equal("EUR", projectInformation.DataModel.Prices);

            // A failed open names its cause.
            var missing = project.Load(new FileEventArgs(Path.Combine(_env.SavedApplicationsDirectoryPath, "Missing.psx")));
            Assert.False(missing.IsOperationSuccessful);
            Assert.Equal("File not found.", Assert.Single(missing.IssueList).Message);
        }
    }
}
