/*
 * An injection member that hands a registration's building to another container. It installs a
 * build plan under the registration's type and name, and that plan asks the given container to
 * build the requested type when no object exists yet.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity
{
	public class InjectionContainerBuild
		: InjectionMember
	{
		private readonly IUnityContainer container;

		public InjectionContainerBuild(IUnityContainer container)
		{
			Requires.NotNull(container, "container");
			this.container = container;
		}

		public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
		{
			// The plan is keyed by the implementation type when one is given, otherwise by the
			// service type, together with the registration name.
			Type targetType = implementationType ?? serviceType;
			policies.Set<IBuildPlanPolicy>(
				new ContainerBuildPlan(this.container),
				new NamedTypeBuildKey(targetType, name));
		}

		private class ContainerBuildPlan
			: IBuildPlanPolicy
		{
			private readonly IUnityContainer container;

			internal ContainerBuildPlan(IUnityContainer container)
			{
				this.container = container;
			}

			void IBuildPlanPolicy.BuildUp(IBuilderContext context)
			{
				if(context.Existing == null)
				{
					// Only the build key's type reaches the other container; the registration name
					// is not passed on.
					context.Existing = container.Build(context.BuildKey.Type);
				}
			}
		}
	}
}
