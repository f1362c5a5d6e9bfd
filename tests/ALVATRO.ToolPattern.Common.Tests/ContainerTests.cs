/*
 * Tests the Unity containers that TestContainer.Create builds: a singleton registration is shared
 * under both its contract and its implementation type, a child container falls back to its
 * parent's registrations without adding its own to the parent, and a remapping resolves one
 * contract through another's registration.
 */
using ALVATRO.ToolPattern.Unity;
using Microsoft.Practices.Unity;
using Xunit;

namespace ALVATRO.ToolPattern.Common.Tests
{
    public class ContainerTests
    {
        public interface IReadOnlyRepository { }

        public interface IRepository : IReadOnlyRepository { }

        public class Repository : IRepository { }

        public class Service
        {
            public Service(IRepository repository)
            {
                this.Repository = repository;
            }

            public IRepository Repository { get; private set; }
        }

        [Fact]
        public void SingletonIsSharedUnderItsContractAndItsImplementation()
        {
            var container = TestContainer.Create();
            container.RegisterSingleton<IRepository, Repository>();

            // Service's constructor takes an IRepository, so resolving it pulls the singleton.
            var service = container.Resolve<Service>();

            Assert.Same(container.Resolve<IRepository>(), service.Repository);
            // Resolving the concrete Repository returns the same instance as the contract.
            Assert.Same(service.Repository, container.Resolve<Repository>());
        }

        [Fact]
        public void ChildContainerSeesItsParentButKeepsItsOwnRegistrations()
        {
            var parent = TestContainer.Create();
            parent.RegisterSingleton<IRepository, Repository>();
            IUnityContainer child = parent.CreateChildContainer();
            // Registered only in the child, so the parent's IsTypeRegistered stays false.
            child.RegisterInstance<string>("local");

            Assert.Same(parent.Resolve<IRepository>(), child.Resolve<IRepository>());
            // The child resolves itself as IUnityContainer, not its parent.
            Assert.Same(child, child.Resolve<IUnityContainer>());
            Assert.True(child.IsTypeRegistered<string>());
            Assert.False(parent.IsTypeRegistered<string>());
        }

        [Fact]
        public void RemappingResolvesTheContractThroughTheTargetRegistration()
        {
            var container = TestContainer.Create();
            container.RegisterSingleton<IRepository, Repository>();
            // IReadOnlyRepository is resolved through IRepository's singleton registration, so
            // both give one instance.
            container.RegisterRemapping<IReadOnlyRepository, IRepository>();

            Assert.Same(container.Resolve<IRepository>(), container.Resolve<IReadOnlyRepository>());
        }
    }
}
