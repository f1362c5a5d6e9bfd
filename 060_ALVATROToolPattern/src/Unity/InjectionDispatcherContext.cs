/*
 * Ties a registration to a specific dispatcher. It stores a policy holding that dispatcher under
 * the registration's type and name, and the dispatcher-aware build strategy reads that policy
 * before building to run construction on that dispatcher's thread.
 */
using System;
using System.Windows.Threading;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity
{
	public class InjectionDispatcherContext
		: InjectionMember
	{
		private readonly Dispatcher dispatcher;

		public InjectionDispatcherContext(Dispatcher dispatcher)
		{
			Requires.NotNull(dispatcher, "dispatcher");
			this.dispatcher = dispatcher;
		}

		public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
		{
			// The policy is keyed by the implementation type when one is given, otherwise by the
			// service type, plus the registration name.
			policies.Set<IDispatcherContextPolicy>(
				new DispatcherContextPolicy(this.dispatcher),
				new NamedTypeBuildKey(implementationType ?? serviceType, name));
		}

		private class DispatcherContextPolicy
			: IDispatcherContextPolicy
		{
			private readonly Dispatcher dispatcher;

			/// <summary>
			/// Exposes the stored dispatcher to the build strategy through
			/// IDispatcherContextPolicy.
			/// </summary>
			public Dispatcher Dispatcher
			{
				get
				{
					return this.dispatcher;
				}
			}

			internal DispatcherContextPolicy(Dispatcher dispatcher)
			{
				this.dispatcher = dispatcher;
			}
		}
	}
}
