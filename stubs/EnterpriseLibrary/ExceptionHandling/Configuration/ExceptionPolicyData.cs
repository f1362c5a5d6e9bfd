// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration
{
    /// <summary>
    /// A named exception policy: the exception types it handles ("exceptionTypes").
    /// </summary>
    public class ExceptionPolicyData : NamedConfigurationElement
    {
        private const string ExceptionTypesProperty = "exceptionTypes";

        public ExceptionPolicyData()
        {
        }

        public ExceptionPolicyData(string name)
            : base(name)
        {
        }

        [ConfigurationProperty(ExceptionTypesProperty)]
        public NamedElementCollection<ExceptionTypeData> ExceptionTypes
        {
            get { return (NamedElementCollection<ExceptionTypeData>)this[ExceptionTypesProperty]; }
        }

        /// <summary>
        /// The registration of the policy itself, built from the entries of its exception types
        /// (registered by <see cref="ExceptionTypeData.GetRegistration"/>).
        /// </summary>
        public IEnumerable<TypeRegistration> GetRegistration(IConfigurationSource configurationSource)
        {
            string policyName = Name;
            List<string> entryNames = ExceptionTypes.Select(etd => etd.BuildName(policyName)).ToList();

            yield return new TypeRegistration<ExceptionPolicyImpl>(
                resolve => new ExceptionPolicyImpl(policyName, entryNames.Select(n => (ExceptionPolicyEntry)resolve(typeof(ExceptionPolicyEntry), n)).ToList()))
            {
                Name = policyName,
                Lifetime = TypeRegistrationLifetime.Singleton
            };
        }
    }

    /// <summary>
    /// An exception type of a policy: its handlers ("exceptionHandlers") and its post-handling action.
    /// </summary>
    public class ExceptionTypeData : NameTypeConfigurationElement
    {
        private const string PostHandlingActionProperty = "postHandlingAction";
        private const string ExceptionHandlersProperty = "exceptionHandlers";

        public ExceptionTypeData()
        {
        }

        public ExceptionTypeData(string name, Type type, PostHandlingAction postHandlingAction)
            : base(name, type)
        {
            PostHandlingAction = postHandlingAction;
        }

        [ConfigurationProperty(PostHandlingActionProperty, DefaultValue = PostHandlingAction.NotifyRethrow)]
        public PostHandlingAction PostHandlingAction
        {
            get { return (PostHandlingAction)this[PostHandlingActionProperty]; }
            set { this[PostHandlingActionProperty] = value; }
        }

        [ConfigurationProperty(ExceptionHandlersProperty)]
        public NameTypeConfigurationElementCollection<ExceptionHandlerData> ExceptionHandlers
        {
            get { return (NameTypeConfigurationElementCollection<ExceptionHandlerData>)this[ExceptionHandlersProperty]; }
        }

        /// <summary>
        /// The name of this type's entry in the policy.
        /// </summary>
        public string BuildName(string policyName)
        {
            return policyName + "." + Name;
        }

        /// <summary>
        /// The registration of this type's entry, built from its handlers in their configured order
        /// (each registered by its settings under <see cref="ExceptionHandlerData.BuildName"/> of the entry name).
        /// </summary>
        public TypeRegistration GetRegistration(string policyName)
        {
            string entryName = BuildName(policyName);
            Type exceptionType = Type;
            PostHandlingAction postHandlingAction = PostHandlingAction;
            List<string> handlerNames = ExceptionHandlers.Select(ehd => ehd.BuildName(entryName)).ToList();

            return new TypeRegistration<ExceptionPolicyEntry>(
                resolve => new ExceptionPolicyEntry(exceptionType, postHandlingAction, handlerNames.Select(n => (IExceptionHandler)resolve(typeof(IExceptionHandler), n)).ToList()))
            {
                Name = entryName,
                Lifetime = TypeRegistrationLifetime.Singleton
            };
        }
    }

    /// <summary>
    /// The settings of an exception handler; the handler type names this class's subclass through its
    /// <see cref="ConfigurationElementTypeAttribute"/>.
    /// </summary>
    public abstract class ExceptionHandlerData : NameTypeConfigurationElement
    {
        protected ExceptionHandlerData()
        {
        }

        protected ExceptionHandlerData(Type type)
        {
            Type = type;
        }

        protected ExceptionHandlerData(string name, Type type)
            : base(name, type)
        {
        }

        /// <summary>
        /// The registrations of the handler, named with <see cref="BuildName"/>.
        /// </summary>
        public abstract IEnumerable<TypeRegistration> GetRegistrations(string namePrefix);

        public string BuildName(string namePrefix)
        {
            return namePrefix + "." + Name;
        }
    }
}
