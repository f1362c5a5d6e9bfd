using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application
{
	/// <summary>
	/// The application context.
	/// </summary>
	public static class ApplicationContext
	{
		/// <summary>
		/// Creates the single environment at most once; the null check inside the lock makes
		/// concurrent first callers wait and then reuse the instance already built.
		/// </summary>
		private static void Initialize() {
			Dictionary<Type, ApplicationEnvironmentAttribute> decorateAppEnvironmentTypes = null;
			Type applicationEnvironmentType = null;

			lock (LockApplicationContextInit)
			{
				if (__environment != null)
				{
					return;
				}

				// Exactly one decorated class is accepted: none falls back to CommonEnvironment,
				// more than one throws.
				decorateAppEnvironmentTypes = TypeHelper.GetDecoratedClasses<ApplicationEnvironmentAttribute>();
				if (decorateAppEnvironmentTypes.Count == 0)
				{
					// We use the default environment.
					decorateAppEnvironmentTypes = new Dictionary<Type, ApplicationEnvironmentAttribute>();
					decorateAppEnvironmentTypes.Add(typeof(CommonEnvironment), null);
				}
				else if (decorateAppEnvironmentTypes.Count > 1)
				{
					// We cannot have two environments.
					throw new InvalidOperationException("Too many environment implementations found");
				}

				// The dictionary key is the environment type; the attribute value is never read
				// and is null for the default.
				applicationEnvironmentType = decorateAppEnvironmentTypes.First().Key;

				// Test whether the type is valid or not (it must implement the IEnvironment interface).
				if (!applicationEnvironmentType.GetInterfaces().Contains(typeof(IEnvironment)))
				{
					throw new InvalidOperationException(string.Format("The type [{0}] must inherit from [IEnvironment] to be a valid environment.", applicationEnvironmentType.Name));
				}

				// Any constructor failure is rethrown as InvalidOperationException carrying the
				// type name; the inner exception is not kept.
				try
				{
					// The second argument allows a non-public parameterless constructor.
					__environment = (IEnvironment) Activator.CreateInstance(applicationEnvironmentType, true);
					EventManager = __environment.EventManager;
					Logger = __environment.Logger;

				}
				catch
				{
					throw new InvalidOperationException(string.Format("Unable to instantiate the environment [{0}].", applicationEnvironmentType.Name));
				}
			}
		}

		/// <summary>
		/// Gets the environment definition.
		/// If no environment is defined, the default application context is used.
		/// </summary>
		/// <value>
		/// the environment
		/// </value>
		/// <exception cref="InvalidOperationException">Too many environment implementations found</exception>
		public static IEnvironment Environment
		{
			get
			{
				Initialize();
				return __environment;
			}
		}


        /// <summary>
        /// Replaces the environment without taking the init lock, so a later Initialize sees it
        /// non-null and keeps it; forcedEnvironment must not be null.
        /// </summary>
        public static void ForceEnvironment(IEnvironment forcedEnvironment)
        {
				__environment = forcedEnvironment;
				EventManager = __environment.EventManager;
				Logger = __environment.Logger;
        }

		private static readonly object LockApplicationContextInit = new object();
		private static IEnvironment __environment = null;
		
		// For some known types, we give a direct access to the object (they cannot be changed)
		private static ILogger __logger = null;
		public static ILogger Logger
		{
			get
			{
				// Lazily triggers Initialize when nothing has been set yet; a forced environment
				// whose Logger is null makes every read run Initialize again.
				if (__logger == null)
					Initialize();
				return __logger;
			}
			private set { __logger = value; }
		}

		private static IEventManager __eventManager = null;
		public static IEventManager EventManager
		{
			get
			{
				if (__eventManager == null)
					Initialize();
				return __eventManager;
			}
			private set { __eventManager = value; }
		}
	}
}
