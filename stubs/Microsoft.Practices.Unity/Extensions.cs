// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// container extensions and the context they get.
using System;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity.ObjectBuilder;

namespace Microsoft.Practices.Unity
{
    /// <summary>Added with IUnityContainer.AddExtension; Initialize runs at once with <see cref="Context"/> set.</summary>
    public abstract class UnityContainerExtension
    {
        protected ExtensionContext Context { get; private set; }

        internal void InitializeExtension(ExtensionContext context)
        {
            Context = context;
            Initialize();
        }

        protected abstract void Initialize();

        /// <summary>The container the extension was added to.</summary>
        public IUnityContainer Container
        {
            get { return Context.Container; }
        }

        /// <summary>Called by RemoveAllExtensions.</summary>
        public virtual void Remove()
        {
        }
    }

    /// <summary>What an extension sees of its container: the strategy chain and the registration events.</summary>
    public class ExtensionContext
    {
        internal ExtensionContext(IUnityContainer container, StagedStrategyChain<UnityBuildStage> strategies)
        {
            Container = container;
            Strategies = strategies;
        }

        public IUnityContainer Container { get; }

        public StagedStrategyChain<UnityBuildStage> Strategies { get; }

        /// <summary>Raised by RegisterType, after the registration has been stored.</summary>
        public event EventHandler<RegisterEventArgs> Registering;

        /// <summary>Raised by RegisterInstance, after the registration has been stored.</summary>
        public event EventHandler<RegisterInstanceEventArgs> RegisteringInstance;

        internal void OnRegistering(object sender, RegisterEventArgs e)
        {
            Registering?.Invoke(sender, e);
        }

        internal void OnRegisteringInstance(object sender, RegisterInstanceEventArgs e)
        {
            RegisteringInstance?.Invoke(sender, e);
        }
    }

    public class RegisterEventArgs : EventArgs
    {
        internal RegisterEventArgs(Type typeFrom, Type typeTo, string name)
        {
            TypeFrom = typeFrom;
            TypeTo = typeTo;
            Name = name;
        }

        /// <summary>As passed to RegisterType; null for a registration of <see cref="TypeTo"/> itself.</summary>
        public Type TypeFrom { get; }

        public Type TypeTo { get; }

        public string Name { get; }
    }

    public class RegisterInstanceEventArgs : EventArgs
    {
        internal RegisterInstanceEventArgs(Type registeredType, string name)
        {
            RegisteredType = registeredType;
            Name = name;
        }

        public Type RegisteredType { get; }

        public string Name { get; }
    }
}
