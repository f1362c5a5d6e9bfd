/*
 * Checks that project information follows the project's Save and Load, which arrive as Action
 * events raised on the shared event bus under the PSxBuilder module name. Each
 * ProjectInformationModel created in a test takes part in those events. Each test works in its own
 * temp folder, named with a fresh GUID so runs never meet. Tests sit in the Environment
 * collection, so xUnit runs them one at a time. They share the event manager and the configuration
 * builder's options, which hold the program's author across tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Model;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Tests;
using Xunit;

namespace MELSALIO.PSxBuilder.Quotation.Tests
{
    [Collection("Environment")]
    public class ProjectInformationTests
    {
        public ProjectInformationTests()
        {
            // Makes sure the shared environment and its event bus exist before any model
            // subscribes to it.
            _ = TestBuilderEnvironment.Instance;
        }

        /// <summary>
        /// The project's Save writes the project information into the project folder; its Load reads it back and
        /// announces it (the answer the open waits for).
        /// </summary>
        [Fact]
        public void ProjectInformationSavedWithTheProjectIsLoadedAndAnnounced()
        {
            // The folder must exist beforehand; the Save writes the project information file into
            // it.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "psx-projectinfo-" + Guid.NewGuid().ToString("N"))).FullName;
            var model = new ProjectInformationModel();
            // As the default project information gives it: a region, no links, no notes.
            model.DataModel = new Settings
            {
                Region = "English (United States)",
                Links = new List<ILink>(),
                StickyNotes = new List<INote>(),
                Prices = "EUR",
                Customer = new IdentityCard { Name = "Ada", Company = "Plantworks" },
                DocumentOwner = new IdentityCard { Name = "Bert", Company = "Integrators" },
            };
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save",
                new DirectoryEventArgs(folder), Constants.PSxBuilder_MODULE_NAME));
            Assert.True(File.Exists(Path.Combine(folder, Constants.ProjectInformation_XML_FILE)));

            IProjectInformation announced = null;
            // Listens for the ModelUpdated notification of the project information module and
            // keeps the data it carries.
            var updated = new EventEnabler(new EventPattern(EventType.Notification, "ModelUpdated",
                (e, c) => announced = (IProjectInformation)((IModelEventArgs)e.EventArgs).Data, Constants.ProjectInformation_MODULE_NAME));
            ApplicationContext.EventManager.Subscribe(updated);
            try
            {
                // Cleared so that the Same check below shows the Load put a new object in the
                // model and announced that object.
                model.DataModel = null;
                ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Load",
                    new DirectoryEventArgs(folder), Constants.PSxBuilder_MODULE_NAME));
            }
            finally
            {
                // Unsubscribed in finally so the handler does not outlive this test on the shared
                // bus even if Load throws.
                ApplicationContext.EventManager.Unsubscribe(updated);
            }

            Assert.NotNull(announced);
            Assert.Same(model.DataModel, announced);
            // Prices, customer and document owner all round-trip through the saved file.
            Assert.Equal("EUR", announced.Prices);
            Assert.Equal("Plantworks", announced.Customer.Company);
            Assert.Equal("Bert", announced.DocumentOwner.Name);
        }

        /// <summary>
        /// A saved author becomes the program's author; a project loaded without an author name gets it.
        /// </summary>
        [Fact]
        public void ProjectWithoutAuthorNameIsLoadedWithTheLastSavedAuthor()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "psx-projectinfo-" + Guid.NewGuid().ToString("N"))).FullName;
            var model = new ProjectInformationModel();
            model.DataModel = NewInformation("Carla");
            // The project Save writes Carla into the folder and also makes her the program's
            // author.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save",
                new DirectoryEventArgs(folder), Constants.PSxBuilder_MODULE_NAME));
            model.DataModel = NewInformation(string.Empty);
            // Overwrites the file directly through the model, with an empty author, without
            // raising Save, so the program's author stays Carla.
            Assert.True(model.Save(Path.Combine(folder, Constants.ProjectInformation_XML_FILE)));

            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Load",
                new DirectoryEventArgs(folder), Constants.PSxBuilder_MODULE_NAME));

            // The Load finds an empty owner name and fills it with the program's author.
            Assert.Equal("Carla", model.DataModel.DocumentOwner.Name);
        }

        /// <summary>
        /// A project save that cannot write the project information leaves the program's author as it was.
        /// </summary>
        [Fact]
        public void FailedSaveLeavesTheProgramsAuthor()
        {
            // The folder is only a path and is never created, so the Save has nowhere to write.
            string folder = Path.Combine(Path.GetTempPath(), "psx-projectinfo-" + Guid.NewGuid().ToString("N"));
            var model = new ProjectInformationModel();
            model.DataModel = NewInformation("Erik");
            // The reference is kept so the check below can require the very same object, not just
            // an equal name.
            var author = ConfigurationBuilder.ConfigurationBuilder.Instance.GetOptions().Author;

            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save",
                new DirectoryEventArgs(folder), Constants.PSxBuilder_MODULE_NAME));

            Assert.Same(author, ConfigurationBuilder.ConfigurationBuilder.Instance.GetOptions().Author);
        }

        /// <summary>
        /// The project information screen makes a model of its own, empty until the next load; the project's Save
        /// still writes the project information.
        /// </summary>
        [Fact]
        public void ProjectIsSavedWhileAnInformationModelHoldsNothing()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "psx-projectinfo-" + Guid.NewGuid().ToString("N"))).FullName;
            var model = new ProjectInformationModel();
            model.DataModel = NewInformation("Dora");
            // A second model that never receives data; it must neither block the Save nor be
            // filled by it.
            var empty = new ProjectInformationModel();

            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save",
                new DirectoryEventArgs(folder), Constants.PSxBuilder_MODULE_NAME));

            Assert.True(File.Exists(Path.Combine(folder, Constants.ProjectInformation_XML_FILE)));
            Assert.Null(empty.DataModel);
        }

        /// <summary>
        /// Builds the least information the tests need: region, empty links and notes, and the
        /// author as document owner name. Prices and customer are left unset.
        /// </summary>
        private static Settings NewInformation(string author)
        {
            return new Settings
            {
                Region = "English (United States)",
                Links = new List<ILink>(),
                StickyNotes = new List<INote>(),
                DocumentOwner = new IdentityCard { Name = author },
            };
        }
    }
}
