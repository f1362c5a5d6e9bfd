#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;

#endregion

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Class utility containing everything that pertain to the application context and life-cycle.
    /// </summary>
    public static class ApplicationContext
    {
        #region Class Members

        private static readonly object LockApplicationContextInit = new object(); // Used to lock to initialize in a thread-safe way

        /// <summary>
        /// The field variable for the <see cref="IEnvironment"/> property.
        /// </summary>
        private static IEnvironment __environment = null;

        /// <summary>
        /// The field variable for the <see cref="ILogger"/> property.
        /// </summary>
        private static ILogger __logger = null;

        /// <summary>
        /// The field variable for the <see cref="IEventManager"/> property.
        /// </summary>
        private static IEventManager __eventManager = null;

        #endregion

        #region Private Methods

        /// <summary>
        /// Utility function to initialize the ApplicationContext.
        /// From now on, if the environment is not already set, the default environment assembly will be used.
        /// Also, to enable an easy creation of an environment assembly, any assembly which can generate an instance of type <see cref="IEnvironment"/>
        /// will be used as the environment for this platform.
        /// If multiple assemblies can generate an instance of type <see cref="IEnvironment"/>, an exception will be thrown at runtime specifying
        /// that no correct assembly could be used.
        /// </summary>
        private static void Initialize()
        {
            lock (LockApplicationContextInit)
            {
                // Double-checked inside the lock, so concurrent first callers create only one
                // environment.
                if (__environment != null)
                    return;
                // Exactly one class carrying ApplicationEnvironmentAttribute is accepted; zero
                // falls back to CommonEnvironment and two or more throw.
                var decoratedClasses = TypeHelper.GetDecoratedClasses<ApplicationEnvironmentAttribute>();
                if (decoratedClasses.Count == 0)
                {
                    // No type found, try to use the MELSALIO.Common.Utilities, CommonEnvironment class
                    decoratedClasses = new Dictionary<Type, ApplicationEnvironmentAttribute>();
                    // The attribute value is never read, so null is enough to put the fallback
                    // type into the dictionary.
                    decoratedClasses[typeof (CommonEnvironment)] = null;
                }
                else if (decoratedClasses.Count > 1)
                {
                    // More than 1 type found, throw an exception
                    throw new InvalidOperationException("Too many environment implementations found");
                }
                Type environmentType = decoratedClasses.First().Key;
                // Only directly implemented interfaces are checked via GetInterfaces, which
                // includes interfaces inherited from base types.
                if (!environmentType.GetInterfaces().Contains(typeof (IEnvironment)))
                {
                    // The attribute was placed on a type which is not an IEnvironment
                    throw new InvalidOperationException(String.Format("The type [{0}] must inherit from [IEnvironment] to be a valid environment.", environmentType.Name));
                }
                try
                {
                    // The true argument lets a non-public parameterless constructor be used.
                    __environment = (IEnvironment) Activator.CreateInstance(environmentType, true);
                    // Setting the backing fields here, inside the lock, is what stops the Logger
                    // and EventManager getters from calling Initialize again.
                    EventManager = __environment.EventManager;
                    Logger = __environment.Logger;
                }
                catch
                {
                    // Any failure in construction or in reading EventManager or Logger is rethrown
                    // without the inner exception, so the original cause is lost to callers.
                    throw new InvalidOperationException(String.Format("Unable to instantiate the environment [{0}].", environmentType.Name));
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the environment which determines how the ApplicationContext class behaves.
        /// This can be set to specify a custom behavior for the model (e.g Logger, EventManager, ...)
        /// </summary>
        /// <value> An <see cref="IEnvironment"/> object. </value>
        public static IEnvironment Environment
        {
            get
            {
                Initialize();
                return __environment;
            }
        }

        /// <summary>
        /// Forces the <see cref="IEnvironment"/> of the application.
        /// </summary>
        /// <param name="forcedEnvironment">The environment.</param>
        public static void ForceEnvironment(IEnvironment forcedEnvironment)
        {
            // Takes no lock and replaces any environment already built; a null argument throws on
            // the next line after the field is already set.
            __environment = forcedEnvironment;
            EventManager = __environment.EventManager;
            Logger = __environment.Logger;
        }

        /// <summary>
        /// Gets the logger which can be used for logging within the assembly.
        /// </summary>
        /// <value>The logger.</value>
        public static ILogger Logger 
        { get 
            {
                // Once ForceEnvironment or Initialize has set the logger, Initialize is skipped;
                // if the environment returned a null logger, every read calls Initialize again.
                if (__logger == null)
                    Initialize();
                return __logger;
            }
            private set
            {
                __logger = value;
            }
        }

        /// <summary>
        /// Gets the event manager which can be used for any event raising within the assembly.
        /// </summary>
        /// <value>The event manager.</value>
        public static IEventManager EventManager
        {
            get
            {
                if (__eventManager == null)
                    Initialize();
                return __eventManager;
            }
            private set
            {
                __eventManager = value;
            }
        }

        #endregion
    }
}
