using System.IO;
using System.Reflection;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Tests;
using Xunit;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Tests
{
    [CollectionDefinition("Builder")]
    public class BuilderCollection : ICollectionFixture<BuilderFixture>
    {
    }

    /// <summary>
    /// The configuration builder on the program's environment and the shipped catalog, with the Unity Pro driver (008) of
    /// this machine, which has no Unity Pro, and a plant model that answers the project's plant events.
    /// </summary>
    public sealed class BuilderFixture
    {
        public BuilderFixture()
        {
            Environment = TestBuilderEnvironment.Instance;
            Builder = ConfigurationBuilder.Instance;
            PlantModel = new PlantModel();
        }

        /// <summary>
        /// The automatic-configuration (018) and control-unit edition (021) models, as the program sets them up (once:
        /// they stay on the event bus).
        /// </summary>
        public void StartEditors()
        {
            if (AutomaticConfiguration != null)
            {
                return;
            }

            AutomaticConfiguration = new AutoConfiguration.Core.ViewModel.AutomaticConfigurationModel();
            ControlUnitEdition = new ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorModel(Constants.ControlUnitEdition_MODULE_NAME);
            ControlUnitEdition.Init(string.Empty);
        }

        public Utilities.BuilderEnvironment Environment { get; private set; }

        public ConfigurationBuilder Builder { get; private set; }

        public PlantModel PlantModel { get; private set; }

        public AutoConfiguration.Core.ViewModel.AutomaticConfigurationModel AutomaticConfiguration { get; private set; }

        public ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorModel ControlUnitEdition { get; private set; }

        /// <summary>
        /// A new plant announced as the open project, as the PSx Builder model (022) does after "New".
        /// </summary>
        public IPlant NewProject()
        {
            PlantDataModel plant = PlantModel.Create();
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Update", new ModelEventArgs(plant), Constants.Converter_MODULE_NAME));
            var project = new TestProject { Plant = plant };
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "ModelUpdated", new ModelEventArgs(project), Constants.PSxBuilder_MODULE_NAME));
            return plant;
        }

        /// <summary>
        /// The PSx Builder project (022's model is not in this build): plant, project information, bill of material.
        /// </summary>
        private sealed class TestProject : IProject
        {
            public string FileHash { get; set; }
            public string Version { get; set; }
            public IProjectInformation ProjectInformation { get; set; }
            public IPlant Plant { get; set; }
            public Common.Interface.Model.IBillOfMaterial BillOfMaterial { get; set; }
        }
    }
}
