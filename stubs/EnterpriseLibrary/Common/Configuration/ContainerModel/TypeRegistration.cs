// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel
{
    /// <summary>
    /// How long an object built from a registration lives.
    /// </summary>
    public enum TypeRegistrationLifetime
    {
        /// <summary>One object, built on first use.</summary>
        Singleton,

        /// <summary>A new object on each use.</summary>
        Transient
    }

    /// <summary>
    /// How to build the object of a service type under a name.
    /// </summary>
    public abstract class TypeRegistration
    {
        protected TypeRegistration(Type serviceType)
        {
            ServiceType = serviceType;
            Lifetime = TypeRegistrationLifetime.Singleton;
        }

        public Type ServiceType { get; private set; }

        public string Name { get; set; }

        public TypeRegistrationLifetime Lifetime { get; set; }

        /// <summary>
        /// Builds the object; <paramref name="resolve"/> gives the objects of other registrations (type, name).
        /// </summary>
        internal abstract object Build(Func<Type, string, object> resolve);
    }

    /// <summary>
    /// A registration of <typeparamref name="T"/> built by an expression.
    /// </summary>
    public class TypeRegistration<T> : TypeRegistration
    {
        private readonly Func<Func<Type, string, object>, T> factory;

        public TypeRegistration(Expression<Func<T>> expression)
            : base(typeof(T))
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            Func<T> compiled = expression.Compile();
            factory = resolve => compiled();
        }

        /// <summary>
        /// A registration whose object is built from the objects of other registrations.
        /// </summary>
        internal TypeRegistration(Func<Func<Type, string, object>, T> factory)
            : base(typeof(T))
        {
            this.factory = factory;
        }

        internal override object Build(Func<Type, string, object> resolve)
        {
            return factory(resolve);
        }
    }

    /// <summary>
    /// A configuration section that gives the registrations of the objects it configures.
    /// </summary>
    public interface ITypeRegistrationsProvider
    {
        IEnumerable<TypeRegistration> GetRegistrations(IConfigurationSource configurationSource);

        IEnumerable<TypeRegistration> GetUpdatedRegistrations(IConfigurationSource configurationSource);
    }

    /// <summary>
    /// Builds objects from a set of registrations, keeping the singletons.
    /// </summary>
    internal class TypeRegistrationContainer
    {
        private readonly Dictionary<string, TypeRegistration> registrations = new Dictionary<string, TypeRegistration>();
        private readonly Dictionary<string, object> singletons = new Dictionary<string, object>();

        internal TypeRegistrationContainer(IEnumerable<TypeRegistration> registrations)
        {
            foreach (TypeRegistration registration in registrations)
            {
                // A later registration of the same type and name replaces the earlier one.
                this.registrations[Key(registration.ServiceType, registration.Name)] = registration;
            }
        }

        internal object Resolve(Type serviceType, string name)
        {
            string key = Key(serviceType, name);
            lock (singletons)
            {
                object instance;
                if (singletons.TryGetValue(key, out instance))
                {
                    return instance;
                }

                TypeRegistration registration;
                if (!registrations.TryGetValue(key, out registration))
                {
                    throw new InvalidOperationException(string.Format("Nothing is registered as {0} under the name \"{1}\".", serviceType.Name, name));
                }

                instance = registration.Build(Resolve);
                if (registration.Lifetime == TypeRegistrationLifetime.Singleton)
                {
                    singletons[key] = instance;
                }

                return instance;
            }
        }

        private static string Key(Type serviceType, string name)
        {
            return serviceType.AssemblyQualifiedName + "|" + name;
        }
    }
}
