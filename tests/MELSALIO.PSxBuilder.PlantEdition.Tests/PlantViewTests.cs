using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Tests;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.Base;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel;
using Xunit;

namespace MELSALIO.PSxBuilder.PlantEdition.Tests
{
    /// <summary>
    /// The plant edition's screen model (PlantViewModel, as PlantEditionViewModel creates it) and its control-unit
    /// rows, on the configuration builder (020) with a new project.
    /// </summary>
    [Collection("Builder")]
    public class PlantViewTests
    {
        private readonly BuilderFixture _fixture;

        public PlantViewTests(BuilderFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ControlUnitsAreAddedRenamedCommentedAndCopiedThroughTheirRows()
        {
            IPlant plant = _fixture.NewProject();
            PlantViewModel view = NewPlantView();
            Assert.False(view.RemoveAllControlUnitsCommand.CanExecute(null));

            // What the "new control unit" command does on the UI thread.
            IControlUnit unit = _fixture.Builder.CreateControlUnit();
            view.CreateControlUnitViewModel(unit);
            ControlUnitSummaryViewModel row = view.ControlUnitViewModels.Single();
            Assert.All(view.ConfigurationSectionViewModels, section => Assert.True(section.ContentViewModels.ContainsKey(row)));
            Assert.True(view.RemoveAllControlUnitsCommand.CanExecute(null));

            row.DisplayName = "Line 1";
            Assert.Equal("Line 1", unit.Name);
            Assert.Equal(new[] { "Line 1" }, plant.ControlUnitManifests.Select(manifest => manifest.Name));

            ISectionViewModel commentSection = view.ConfigurationSectionViewModels.First();
            ((CommentViewModel)commentSection.GetContentViewModelFrom(row)).Comment = "Packaging line";
            Assert.Equal("Packaging line", unit.Comment);

            WithoutWaitPopup(row.Duplicate);
            IControlUnit copy = _fixture.Builder.GetControlUnits().Single(other => other != unit);
            Assert.NotEqual("Line 1", copy.Name);
            Assert.Equal("Packaging line", copy.Comment);
            Assert.Equal(new[] { "Line 1", copy.Name }, plant.ControlUnitManifests.Select(manifest => manifest.Name));
        }

        /// <summary>
        /// A name the plant refuses (another unit's) must leave the row and the plant index agreeing on the unit's
        /// name; otherwise the unit is saved and looked up under a name that belongs to another unit.
        /// </summary>
        [Fact]
        public void RenamingARowToAnotherUnitsNameKeepsItsName()
        {
            IPlant plant = _fixture.NewProject();
            PlantViewModel view = NewPlantView();
            IControlUnit first = _fixture.Builder.CreateControlUnit();
            view.CreateControlUnitViewModel(first);
            IControlUnit second = _fixture.Builder.CreateControlUnit();
            view.CreateControlUnitViewModel(second);
            string secondName = second.Name;

            view.ControlUnitViewModels[1].DisplayName = first.Name;

            Assert.Equal(secondName, view.ControlUnitViewModels[1].DisplayName);
            Assert.Equal(plant.ControlUnitManifests.Select(manifest => manifest.Name), _fixture.Builder.GetControlUnits().Select(unit => unit.Name));
        }

        /// <summary>
        /// A group header folds the rows under it up to the next header, and only those.
        /// </summary>
        [Fact]
        public void GroupHeaderFoldsOnlyItsOwnRows()
        {
            _fixture.NewProject();
            PlantViewModel view = NewPlantView();
            List<ISectionViewModel> rows = view.ConfigurationSectionViewModels.ToList();
            SectionGroupViewModel areas = rows.OfType<SectionGroupViewModel>().First();
            SectionGroupViewModel devices = rows.OfType<SectionGroupViewModel>().Last();
            List<ISectionViewModel> areaRows = rows.Skip(rows.IndexOf(areas) + 1).Take(rows.IndexOf(devices) - rows.IndexOf(areas) - 1).ToList();
            Assert.NotEmpty(areaRows);

            view.ToggleRowGroupVisibilityCommand.Execute(areas);

            Assert.True(areas.IsCollapsed);
            Assert.All(areaRows, row => Assert.False(row.IsVisible));
            Assert.All(rows.Except(areaRows), row => Assert.True(row.IsVisible));

            view.ToggleRowGroupVisibilityCommand.Execute(areas);

            Assert.False(areas.IsCollapsed);
            Assert.All(rows, row => Assert.True(row.IsVisible));
        }

        /// <summary>
        /// The plant view on the fixture's plant model. Its refresh on the plant's "ModelUpdated" runs on the WPF
        /// dispatcher (System.Windows.Application), which Mono lacks: that one subscription is taken off the event
        /// manager so the plant's updates reach the other editors as in the program.
        /// </summary>
        private PlantViewModel NewPlantView()
        {
            var view = new PlantViewModel(_fixture.PlantModel, name => { });
            IEventManager events = ApplicationContext.EventManager;
            FieldInfo listened = events.GetType().GetField("_listenedEvents", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (IEventEnabler enabler in ((IEnumerable)listened.GetValue(events)).Cast<IEventEnabler>().ToList())
            {
                if (enabler.EventEnabledList.Any(pattern => pattern.OnEventRaised != null && pattern.OnEventRaised.Target == view))
                {
                    events.Unsubscribe(enabler);
                }
            }

            return view;
        }

        /// <summary>
        /// The builder's ApplyModifications (after a copy) shows the wait popup (031 NavigationService, which holds a
        /// WPF cursor and cannot load under Mono) in an async void method: what it throws is posted to the current
        /// synchronization context, here one that drops it instead of failing the test run.
        /// </summary>
        private static void WithoutWaitPopup(Action action)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new DroppingContext());
            try
            {
                action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        private sealed class DroppingContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback callback, object state)
            {
                try
                {
                    callback(state);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
