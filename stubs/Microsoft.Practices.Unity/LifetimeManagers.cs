// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// lifetime managers. A lifetime is stored as a policy on the IMPLEMENTATION type and name, so
// every registration mapped to that type and name shares it.
using System;
using Microsoft.Practices.ObjectBuilder2;

namespace Microsoft.Practices.Unity
{
    public abstract class LifetimeManager : IBuilderPolicy
    {
        private object value;

        internal object GetValue()
        {
            return value;
        }

        internal void SetValue(object newValue)
        {
            value = newValue;
        }

        /// <summary>Called when the owning container is disposed.</summary>
        internal virtual void RemoveValue()
        {
            value = null;
        }
    }

    /// <summary>One instance per registration, kept (and disposed) by the container that registered it.</summary>
    public class ContainerControlledLifetimeManager : LifetimeManager
    {
        internal override void RemoveValue()
        {
            (GetValue() as IDisposable)?.Dispose();
            base.RemoveValue();
        }
    }

    /// <summary>Like a singleton, but each child container that resolves it keeps its own instance.</summary>
    public class HierarchicalLifetimeManager : ContainerControlledLifetimeManager
    {
    }

    /// <summary>One instance per container that is NOT disposed with the container (used to register a container in itself).</summary>
    public class ContainerLifetimeManager : LifetimeManager
    {
    }
}
