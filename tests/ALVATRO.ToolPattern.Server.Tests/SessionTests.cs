/*
 * Tests Session over a root container. In the first test a session's settings come from a
 * collaboration section in an app.config, and its own Unity file in the session directory
 * registers IPlanner. Initialize gives the session a container that resolves those registrations
 * while the root does not. The second test checks that clients are counted once per id. The
 * constructor creates the temporary directory and Dispose deletes it.
 */
using System;
using System.IO;
using System.Linq;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.ServiceManagement.Collaboration;
using ALVATRO.ToolPattern.ServiceManagement.Collaboration.Configuration;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.ToolPattern.Server.Tests
{
    public class SessionTests : IDisposable
    {
        public interface IPlanner { }

        public class Planner : IPlanner { }

        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public SessionTests()
        {
            Directory.CreateDirectory(this.directory);
        }

        public void Dispose()
        {
            Directory.Delete(this.directory, true);
        }

        [Fact]
        public void SessionContainerIsAChildConfiguredFromTheFileOfItsSession()
        {
            // Declares the collaboration section with one session, "Design", whose configuration
            // file is design.config in the test directory.
            File.WriteAllText(Path.Combine(this.directory, "app.config"),
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"collaboration\" type=\"ALVATRO.ToolPattern.ServiceManagement.Collaboration.Configuration.CollaborativeSection, ALVATRO.ToolPattern.Server\" />" +
                "</configSections><collaboration><sessions>" +
                "<session name=\"Design\" configFileName=\"design.config\" directory=\"" + this.directory + "\" />" +
                "</sessions></collaboration></configuration>");
            // The session's own Unity file, mapping IPlanner to Planner by assembly-qualified
            // names.
            File.WriteAllText(Path.Combine(this.directory, "design.config"),
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"unity\" type=\"Microsoft.Practices.Unity.Configuration.UnityConfigurationSection, Microsoft.Practices.Unity\" />" +
                "</configSections><unity><container>" +
                "<register type=\"" + typeof(IPlanner).AssemblyQualifiedName + "\" mapTo=\"" + typeof(Planner).AssemblyQualifiedName + "\" />" +
                "</container></unity></configuration>");

            var accessor = new FileConfigurationAccessor(Path.Combine(this.directory, "app.config"));
            // Cast lets LINQ query the section's session collection, and Single requires exactly
            // one session.
            var element = accessor.GetSection<CollaborativeSection>("collaboration", true).Sessions.Cast<SessionElement>().Single();
            var root = TestContainer.Create();
            var session = new Session(root);

            // The session is initialized with an id and the name, file name and directory read
            // from the element.
            session.Initialize("s-1", new SessionConfiguration(element.Name, element.ConfigFileName, element.Directory));

            Assert.Equal("Design", session.SessionName);
            Assert.IsType<Planner>(session.GetInstance<IPlanner>());
            // The root has no mapping for the IPlanner interface, so it cannot resolve it; the
            // registration lives in the session's container only.
            Assert.Throws<ResolutionFailedException>(() => root.Resolve<IPlanner>());
        }

        [Fact]
        public void SessionCountsEachClientOnce()
        {
            var session = new Session(TestContainer.Create());
            var client = new ClientDetailsHeader("client-1");

            // client-1 is attached twice through two different header objects, and client-2 once.
            // Detaching the first header object leaves only client-2, so clients match by Id, not
            // by header object, and a repeated id is not kept as a second client.
            session.AttachClient(client);
            session.AttachClient(new ClientDetailsHeader("client-1"));
            session.AttachClient(new ClientDetailsHeader("client-2"));
            session.DetachClient(client);

            Assert.Equal("client-2", Assert.Single(session.GetAllClients()).Id);
        }
    }
}
