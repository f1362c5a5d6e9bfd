using System;
using System.IO;
using System.Linq;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;
using Microsoft.Practices.Unity.Configuration;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Tests;
using MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Resources;
using Xunit;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Tests
{
    /// <summary>
    /// The control-unit editor's model (021 ConfigurationEditorModel, the model its editor and control-bar view models
    /// load and save through; those derive from a base with a WPF Visibility and cannot load under Mono), answering the
    /// configuration builder (020) and the plant through 020's ControlUnitModel relay.
    /// </summary>
    [Collection("Builder")]
    public class ControlUnitEditionTests
    {
        private readonly BuilderFixture _fixture;
        private readonly ConfigurationEditorModel _editor;

        public ControlUnitEditionTests(BuilderFixture fixture)
        {
            _fixture = fixture;
            _fixture.StartEditors();
            _editor = _fixture.ControlUnitEdition;
        }

        private static ConfigurationV3 Edition(string comment)
        {
            var configuration = new ConfigurationV3 { Version = "03.00", Comment = comment };
            configuration.Bus.Add(new Conf_Bus { Num = "0", Name = "Local bus" });
            return configuration;
        }

        /// <summary>
        /// Edit (plant view) selects the unit; the control bar's Edit saves it before opening Unity Pro: the builder
        /// copies the editor's accessory edition file to the raw generated file, so the editor must have written it.
        /// </summary>
        [Fact]
        public void SelectedControlUnitIsHandedToTheEditorAndItsEditionIsWrittenOnSave()
        {
            ConfigurationBuilder.ConfigurationBuilder builder = _fixture.Builder;
            _fixture.NewProject();
            IControlUnit unit = builder.CreateControlUnit();
            unit.OldConfiguration = Edition("first");

            Assert.True(builder.SelectControlUnit(unit));
            Assert.Same(unit.OldConfiguration, _editor.ConfigurationEditorGridModelProperty.Root);

            string raw = builder.CurrentControlUnitFileInfo.RawGeneratedFile;
            Assert.True(builder.SaveControlUnit(raw, unit.OldConfiguration));
            Assert.True(File.Exists(builder.CurrentControlUnitFileInfo.AccessoryEditionFile));
            Assert.True(File.Exists(raw));
            // Deselected again, as the builder does after the edition is applied.
            builder.SelectControlUnit(null);
        }

        /// <summary>
        /// The plant view navigates to the control-unit screen by its constant, and 031's NavigationViewModel finds a
        /// screen by its type name: the module's work item registers that screen. Its registrations are read, not
        /// applied: the screen and its editor view need WPF.
        /// </summary>
        [Fact]
        public void TheModulesWorkItemRegistersTheScreenThatNavigationNames()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modules", "ControlUnitEdition", WorkItemConfigurator.DefaultConfigFileName);
            UnityConfigurationSection section = new FileConfigurationAccessor(file).GetSection<UnityConfigurationSection>("unity");

            RegisterElement screen = section.Containers.Single().Registrations.Single(registration => Type.GetType(registration.TypeName, false) == typeof(ViewModel));
            Assert.Equal(Constants.BuilderViewModel_ControlUnitConfigurationViewModel, Type.GetType(screen.MapToName).Name);
        }

        /// <summary>
        /// Each unit's edition is written to its folder when the plant is saved and read back into that unit when the
        /// plant is loaded (the grid model had no Load: every unit came back without its configuration).
        /// </summary>
        [Fact]
        public void EachControlUnitEditionIsSavedWithThePlantAndLoadedBack()
        {
            ConfigurationBuilder.ConfigurationBuilder builder = _fixture.Builder;
            _fixture.NewProject();
            IControlUnit first = builder.CreateControlUnit();
            first.OldConfiguration = Edition("first");
            IControlUnit second = builder.CreateControlUnit();
            second.OldConfiguration = Edition("second");

            string folder = _fixture.Environment.ProjectFolder;
            Assert.True(_fixture.PlantModel.Save(folder));

            var loaded = new PlantModel();
            Assert.True(loaded.Load(folder));

            Assert.Equal(new[] { "first", "second" }, loaded.DataModel.ControlUnits.Select(unit => ((ConfigurationV3)unit.OldConfiguration)?.Comment));
        }
    }
}
