/*
 * Adapts a Unity container to the CommonServiceLocator base class, so that single and bulk lookups
 * go straight to the container's Resolve and ResolveAll.
 */
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using CommonServiceLocator;

namespace ALVATRO.ToolPattern.Unity
{
    public class ALVATROUnityServiceLocator : ServiceLocatorImplBase
    {
        /// <summary>
        /// The container every lookup goes to; it is set once and never replaced.
        /// </summary>
        private readonly IUnityContainer container;

        public ALVATROUnityServiceLocator(IUnityContainer container)
        {
            this.container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return container.Resolve(serviceType, key);
        }
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Unity's ResolveAll returns only named registrations, so a default registration with
            // a null name is not in the result.
            return container.ResolveAll(serviceType);
        }
    }
}
