using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;
using Microsoft.Practices.Unity;
using Xunit;

namespace MELSALIO.PSxBuilder.Selection.Tests
{
    /// <summary>
    /// The Selection Tool's (032) work item configured from its own WorkItem.config: the screen controller that its root
    /// controller executes shows the tool's screen, with its view, in the shell's "Main" region. The conductor records
    /// what it is asked (the shell's regions need WPF). The screen (a view model with a WPF visibility) and its view (a
    /// WPF control) are types that Mono cannot load: the configuration is read with stand-ins under their names.
    /// </summary>
    public class SelectionToolScreenTests : IDisposable
    {
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(this.directory, true);
        }

        [Fact]
        public void TheScreenControllerShowsTheToolsScreenWithItsViewInTheMainRegion()
        {
            XDocument configuration = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modules", "SelectionTool", "WorkItem.config"));
            foreach (var standIn in new[] { Tuple.Create("SelectionToolViewModel", typeof(StandInScreen)), Tuple.Create("SelectionToolView", typeof(StandInView)) })
            {
                configuration.Descendants("register").Single(register => (string)register.Attribute("name") == standIn.Item1)
                    .SetAttributeValue("mapTo", standIn.Item2.AssemblyQualifiedName);
            }
            Directory.CreateDirectory(this.directory);
            configuration.Save(Path.Combine(this.directory, WorkItemConfigurator.DefaultConfigFileName));
            var conductor = new RecordingConductor();
            var container = TestContainer.Create();
            container.RegisterInstance<IPresentationConductor>(conductor);
            WorkItem workItem = WorkItemFactory.CreateRoot<IWorkItemConfigurator>(container, this.directory);

            workItem.GetInstance<SingleScreenController>().Execute();

            // The screen that the root controller then shows and hides by name.
            ViewModel screen = workItem.GetInstance<ViewModel>("SelectionToolViewModel");
            Assert.IsType<StandInView>(screen.View);
            Assert.Equal(new[] { Tuple.Create("Add", "Main", screen), Tuple.Create("Activate", "Main", screen) }, conductor.Calls);
        }
    }
}
