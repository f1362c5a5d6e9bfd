/*
 * Each test gets a fresh container, which is also registered as the ambient service locator and
 * given an event broker. Configure then writes a temporary config file with the given appSettings
 * and runs the security assembly's DefaultBootstrap on that container through reflection. The
 * tests resolve what the bootstrap registered, and one test sends a token through a
 * NetDataContractSerializer. Dispose clears the locator and deletes the file.
 */
using System;
using System.IO;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using ALVATRO.Framework.Security.Administration;
using ALVATRO.Framework.Security.Communication;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Security;
using ALVATRO.ToolPattern.Unity;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.Framework.Security.Tests
{
    /// <summary>
    /// The part's bootstrap over a container, and a token crossing the service contract with the
    /// serializer it registers.
    /// </summary>
    public class BootstrapTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so the Guid gives every test its own config file
        /// in the temp folder.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
        private readonly DependencyContainer container = TestContainer.Create();

        public BootstrapTests()
        {
            // The container serves as both the resolved IServiceLocator and the ambient
            // ServiceLocator, so code reading either gets this test's registrations.
            this.container.RegisterInstance<IServiceLocator>(this.container);
            this.container.RegisterInstance<IEventBroker>(new EventBroker());
            ServiceLocator.SetLocatorProvider(() => this.container);
        }

        public void Dispose()
        {
            // Clearing the provider keeps this test's container from being seen by the next test.
            ServiceLocator.SetLocatorProvider(null);
            File.Delete(this.path);
        }

        private void Configure(string appSettings)
        {
            File.WriteAllText(this.path, "<?xml version=\"1.0\"?><configuration><appSettings>" + appSettings + "</appSettings></configuration>");
            // The accessor is registered before the bootstrap runs, so the timeout the bootstrap
            // reads comes from this file.
            this.container.RegisterInstance<IConfigurationAccessor>(new FileConfigurationAccessor(this.path));
            // The type is looked up by name in SecurityManager's assembly, with throwOnError true,
            // and created with nonPublic true, so a non-public constructor still works.
            var bootstrap = (IBootstrap)Activator.CreateInstance(typeof(SecurityManager).Assembly.GetType("ALVATRO.Framework.Security.Hosting.DefaultBootstrap", true), true);
            bootstrap.Configure(this.container);
        }

        [Fact]
        public void BootstrapRegistersTheTokenPartsWithTheConfiguredTimeout()
        {
            this.Configure("<add key=\"Security.DefaultTokenTimeout\" value=\"00:20:00\" />");

            var token = this.container.Resolve<ISecurityTokenProvider>().GetToken();

            // "00:20:00" parses to 20 minutes, and the token's validity span must equal it.
            Assert.Equal(TimeSpan.FromMinutes(20), token.ValidTo - token.ValidFrom);
            // Two resolves giving one instance shows that the token manager is registered once per
            // container.
            Assert.Same(this.container.Resolve<ISecurityTokenManager>(), this.container.Resolve<ISecurityTokenManager>());
        }

        [Fact]
        public void BootstrapLeavesEachSecurityComponentResolvable()
        {
            this.Configure("<add key=\"Security.DefaultTokenTimeout\" value=\"00:20:00\" />");

            Assert.IsType<SecurityManager>(this.container.Resolve<ISecurityManager>());
            Assert.IsType<SecuritySessionManager>(this.container.Resolve<ISecuritySessionManager>());
            Assert.IsType<SecurityServiceClient>(this.container.Resolve<ISecurityService>());
            Assert.IsType<SecurityAdministrationServiceClient>(this.container.Resolve<ISecurityAdministrationService>());
            Assert.IsType<GenericTokenAuthenticator>(this.container.Resolve<SecurityTokenAuthenticator>());
            Assert.IsType<GenericTokenSerializer>(this.container.Resolve<SecurityTokenSerializer>());
            Assert.IsType<SecurityContextMemoryStoreProvider>(this.container.Resolve<ISecurityContextStoreProvider>());
            // Endpoint behaviors are named registrations, so each one is resolved by its name.
            Assert.IsType<AuthClientEndpointBehavior>(this.container.Resolve<IEndpointBehavior>("AuthClient"));
        }

        [Fact]
        public void BootstrapWithoutTheTokenTimeoutSettingFails()
        {
            // With no appSettings the timeout key is missing; ThrowsAny also accepts types derived
            // from ArgumentException.
            Assert.ThrowsAny<ArgumentException>(() => this.Configure(string.Empty));
        }

        [Fact]
        public void FaultTransportBehaviorCarriesTheSecurityAndServiceExceptions()
        {
            this.Configure("<add key=\"Security.DefaultTokenTimeout\" value=\"00:20:00\" />");

            var behavior = Assert.IsType<FaultTransportBehavior>(this.container.Resolve<IEndpointBehavior>("FaultTransport"));

            // The sequence is compared in order. Each stored type name must resolve from here, or
            // Type.GetType gives null and the Name access throws.
            Assert.Equal(
                new[] { "SecurityException", "ServiceException", "DataServiceException", "BusinessException" },
                behavior.FaultTypes.Cast<FaultExceptionType>().Select(t => Type.GetType(t.Type).Name));
        }

        [Fact]
        public void TokenCrossesTheServiceContractAndComesBackWhole()
        {
            this.Configure("<add key=\"Security.DefaultTokenTimeout\" value=\"00:20:00\" />");
            var token = this.container.Resolve<ISecurityTokenProvider>().GetToken();
            var serializer = new NetDataContractSerializer();
            var stream = new MemoryStream();

            // The token is wrapped by AsSerializable. NetDataContractSerializer writes the CLR
            // types too, so ReadObject rebuilds the same classes, and Value unwraps the token.
            serializer.WriteObject(stream, token.AsSerializable());
            // Rewinding is needed because ReadObject starts at the current position, which is the
            // end after writing.
            stream.Position = 0;
            var received = ((ISecurityToken)serializer.ReadObject(stream)).Value;

            Assert.IsType<GenericSecurityToken>(received);
            Assert.Equal(token.Id, received.Id);
            Assert.Equal(token.ValidFrom, received.ValidFrom);
            Assert.Equal(token.ValidTo, received.ValidTo);
        }
    }
}
