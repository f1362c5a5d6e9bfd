/*
 * Has a parameterless factory build a registration. The member stores a build plan under the
 * registration's type and name, and the plan calls the factory only when the build has no existing
 * object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity
{
	public class InjectionFactoryBuild
		: InjectionMember
	{
		private readonly Func<object> factory;

		public InjectionFactoryBuild(Func<object> factory)
		{
			Requires.NotNull(factory, "factory");
			this.factory = factory;
		}

		public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
		{
			// The implementation type wins over the service type, so registering IFoo to Foo with
			// this member keys the plan to Foo and the name.
			Type targetType = implementationType ?? serviceType;
			policies.Set<IBuildPlanPolicy>(
				new FactoryBuildPlan(this.factory),
				new NamedTypeBuildKey(targetType, name));
		}

		private class FactoryBuildPlan
			: IBuildPlanPolicy
		{
			private readonly Func<object> factory;

			internal FactoryBuildPlan(Func<object> factory)
			{
				this.factory = factory;
			}

			void IBuildPlanPolicy.BuildUp(IBuilderContext context)
			{
				if(context.Existing == null)
				{
					// The factory receives no context, and its result is not checked against the
					// requested type.
					context.Existing = this.factory.Invoke();
				}
			}
		}
	}
}
