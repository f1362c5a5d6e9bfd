/*
 * Drives the automatic-configuration screen model and the control-unit model together over the
 * application event bus, as the builder and the plant edition would. Each test builds a fresh
 * AutomaticConfigurationModel and ControlUnitModel once the shared test environment exists. Units
 * are created or copied through ControlUnitModel. SelectedNewUnit raises "Update" so that the unit
 * becomes the one the screen model works on. RaiseFromBuilder's "Save" and "Load" then write that
 * unit's configuration into a folder and read it back. The grid view models are built over a
 * unit's configuration with every field association of the PAC catalog, and area names are read
 * back through the "Name" category and field.
 */
using System;
using System.IO;
using System.Linq;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.ViewModel;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Field;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product.Module;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Tests;
using Xunit;
using EventType = MELSALIO.Common.Interface.Event.EventType;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.Tests
{
    /// <summary>
    /// The automatic configuration screen's model (AutomaticConfigurationModel) answering the control-unit model of the
    /// configuration builder (020) on the event bus: a new unit, a copied unit, a unit's folder saved and loaded; and
    /// the screen's grid view model (ConfigurationViewModel) editing the areas.
    /// </summary>
    [Collection("Environment")]
    public class ScreenModelTests
    {
        /// <summary>
        /// Not read by the tests. It only has to exist, because it answers the events raised
        /// through ApplicationContext.EventManager.
        /// </summary>
        private readonly AutomaticConfigurationModel _screenModel;
        private readonly ControlUnitModel _controlUnits;

        public ScreenModelTests()
        {
            // Read only for the side effect of its first access, so the environment exists before
            // either model is built.
            _ = TestBuilderEnvironment.Instance;
            _screenModel = new AutomaticConfigurationModel();
            _controlUnits = new ControlUnitModel();
        }

        [Fact]
        public void NewControlUnitGetsTheScreenModelsConfigurationWithALocalArea()
        {
            // The unit is created but never selected: no event is raised, so the configuration
            // comes from New alone.
            IControlUnit unit = _controlUnits.New("Line 1");

            var configuration = Assert.IsType<ControlUnitConfigurationModel>(unit.AutomaticConfiguration);
            Assert.NotNull(configuration.GetLocalArea());
            // A new configuration holds exactly one area, named "Local".
            Assert.Equal(new[] { "Local" }, configuration.Areas.Select(area => area.Name));
        }

        [Fact]
        public void AreaRenamedOnTheScreenIsSavedWithTheUnitsFolderAndLoadedBack()
        {
            IControlUnit unit = SelectedNewUnit();
            ConfigurationViewModel grid = Grid(unit.AutomaticConfiguration);
            // Picks the column whose Data is the very local-area object of the unit, not a copy of
            // it.
            AreaViewModel local = grid.AreaViewModels.Single(area => area.Data == unit.AutomaticConfiguration.GetLocalArea());
            local.Update();
            local.AreaDisplayName = "Main cabinet";
            string folder = NewFolder();

            // Save writes the selected unit's configuration as the file named by
            // Constants.AutoConfiguration_XAC_FILE. Load then replaces the unit's configuration
            // with one read from that file.
            RaiseFromBuilder("Save", new DirectoryEventArgs(folder));
            Assert.True(File.Exists(Path.Combine(folder, Constants.AutoConfiguration_XAC_FILE)));
            RaiseFromBuilder("Load", new DirectoryEventArgs(folder));

            IControlUnitConfiguration loaded = unit.AutomaticConfiguration;
            // The load produces new area objects, so the old column's Data is not the loaded area.
            // The name survives only through the file.
            Assert.NotSame(local.Data, loaded.GetLocalArea());
            Assert.Equal("Main cabinet", AreaName(loaded.GetLocalArea()));
        }

        [Fact]
        public void UnitsFolderWithoutAConfigurationGivesANewOne()
        {
            IControlUnit unit = SelectedNewUnit();
            IControlUnitConfiguration before = unit.AutomaticConfiguration;

            // The fresh folder is empty, so there is no configuration file to read. The unit still
            // gets a new configuration, and that configuration has a local area.
            RaiseFromBuilder("Load", new DirectoryEventArgs(NewFolder()));

            Assert.NotSame(before, unit.AutomaticConfiguration);
            Assert.NotNull(unit.AutomaticConfiguration.GetLocalArea());
        }

        [Fact]
        public void ConfigurationSavedWithoutAreasIsLoadedWithALocalArea()
        {
            // The unit starts with a configuration built with false, the area-less case. After the
            // save and load round trip, exactly one "Local" area exists.
            IControlUnit unit = SelectedNewUnit(new ControlUnitConfigurationModel(false));
            string folder = NewFolder();

            RaiseFromBuilder("Save", new DirectoryEventArgs(folder));
            RaiseFromBuilder("Load", new DirectoryEventArgs(folder));

            Assert.Equal(new[] { "Local" }, unit.AutomaticConfiguration.Areas.Select(area => area.Name));
        }

        [Fact]
        public void CopiedUnitGetsItsOwnCopyOfTheAreas()
        {
            // The source is not selected; Copy works on it directly, with no events raised.
            IControlUnit source = _controlUnits.New("Line 1");
            AreaViewModel local = Grid(source.AutomaticConfiguration).AreaViewModels.First();
            local.Update();
            local.AreaDisplayName = "Main cabinet";

            IControlUnit copy = _controlUnits.Copy("Line 2", source);

            // The copy gets its own configuration and its own area objects, but the renamed value
            // is carried over.
            Assert.NotSame(source.AutomaticConfiguration, copy.AutomaticConfiguration);
            IAreaConfiguration copiedLocal = copy.AutomaticConfiguration.GetLocalArea();
            Assert.NotSame(source.AutomaticConfiguration.GetLocalArea(), copiedLocal);
            Assert.Equal("Main cabinet", AreaName(copiedLocal));
            // Unlike the areas, the CPU object is shared by the source and the copy.
            Assert.Same(source.AutomaticConfiguration.CPU, copy.AutomaticConfiguration.CPU);
        }

        [Fact]
        public void ReloadedConfigurationKeepsTheAreaColumnsOnTheLoadedAreas()
        {
            IControlUnit unit = SelectedNewUnit();
            ConfigurationViewModel grid = Grid(unit.AutomaticConfiguration);
            // Single holds because a new unit has only its local area, and so only one column.
            AreaViewModel column = grid.AreaViewModels.Single();
            string folder = NewFolder();
            RaiseFromBuilder("Save", new DirectoryEventArgs(folder));
            RaiseFromBuilder("Load", new DirectoryEventArgs(folder));

            // SetData on the reloaded configuration keeps the existing column object and points
            // its Data at the newly loaded local area, instead of building a new column.
            grid.SetData(unit.AutomaticConfiguration);

            Assert.Same(column, grid.AreaViewModels.Single());
            Assert.Same(unit.AutomaticConfiguration.GetLocalArea(), column.Data);
        }

        [Fact]
        public void DistributedAreaWithoutDataCanNeitherAddNorRemoveASegment()
        {
            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            // The area is created over a fresh area-less configuration that belongs to no unit.
            var area = (IDistributedAreaConfiguration)catalog.CreateArea("Distributed", new ControlUnitConfigurationModel(false));
            var column = new DistributedAreaViewModel(area);

            // With its data cleared, the column can neither add a segment nor remove the last one.
            column.SetData(null);

            Assert.False(column.AddSegmentCommand.CanExecute(null));
            Assert.False(column.RemoveLastSegmentCommand.CanExecute(null));
        }

        [Fact]
        public void SegmentGivenAnotherSegmentShowsThatSegmentsPackages()
        {
            // The first segment is empty, as the constructor disposes the item view models it replaces (WPF).
            var column = new PackageSegmentFieldViewModelBase<ISegmentField<IProductPackage>, IProductPackage>(new ProductPackageSegmentFieldModel(), null);
            // The second segment holds one package field whose package wraps a new module.
            var second = new ProductPackageSegmentFieldModel
            {
                Value = new[] { new ProductPackageFieldModel { Value = new ProductPackage { Object = new Module() } } }
            };

            // SetData with another segment rebuilds the item view models from that segment's
            // values.
            column.SetData(second);

            // There is exactly one item view model, bound to the very package field of the second
            // segment.
            Assert.Same(second.Value.Single(), column.ItemViewModels.Single().Data);
        }

        /// <summary>
        /// A new unit selected in the plant edition (the builder's selection raises "Update" with the unit, which the
        /// control-unit model hands on to the automatic configuration).
        /// </summary>
        private IControlUnit SelectedNewUnit(IControlUnitConfiguration configuration = null)
        {
            // When a configuration is given, the unit is created with it, as in the area-less
            // test; when it is null, New supplies the configuration.
            IControlUnit unit = _controlUnits.New("Line 1", configuration);
            // The event's source is the plant-edition module. After this event, the screen model's
            // Save and Load act on this unit.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Update", new ModelEventArgs(unit), Constants.PlantEdition_MODULE_NAME));
            return unit;
        }

        /// <summary>
        /// The grid of the screen on a unit's configuration, with every field association of the catalog.
        /// </summary>
        private static ConfigurationViewModel Grid(IControlUnitConfiguration configuration)
        {
            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            // Every field association of the catalog is passed, so the areas get all their
            // columns.
            return new ConfigurationViewModel(configuration, catalog.GetFieldAssociations().ToList(), true);
        }

        /// <summary>
        /// The builder's requests for a control unit's folder (ConfigurationBuilder.SaveControlUnit / load of a unit).
        /// </summary>
        private static void RaiseFromBuilder(string name, DirectoryEventArgs folder)
        {
            // The source is the configuration-builder module, and the event name ("Save" or
            // "Load") picks the action.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, name, folder, Constants.ConfigurationBuilder_MODULE_NAME));
        }

        private static string AreaName(IAreaConfiguration area)
        {
            // The casts are unchecked: a missing "Name" category or field, or a field that is not
            // a string field, throws instead of returning null.
            return ((IStringField)area.GetCategory("Name").GetField("Name")).Value;
        }

        private static string NewFolder()
        {
            // Each call makes a new folder under the temp path, named with the GUID's 32 hex
            // digits and no hyphens, so no two tests share a folder.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "autoconfiguration-" + Guid.NewGuid().ToString("N"))).FullName;
        }
    }
}
