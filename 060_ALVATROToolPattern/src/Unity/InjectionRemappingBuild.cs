/*
 * Installs one shared build plan that reruns the build as a fresh nested build with the same type
 * and name. The nested build starts from any object already present, and its result becomes the
 * outer result.
 */
using System;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity
{
	public class InjectionRemappingBuild
		: InjectionMember
	{
		/// <summary>
		/// The plan holds no state, so this single instance serves every registration.
		/// </summary>
		private static readonly RemappingBuildPlan policy = new RemappingBuildPlan();

		public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
		{
			Type targetType = implementationType ?? serviceType;
			policies.Set<IBuildPlanPolicy>(
				policy,
				new NamedTypeBuildKey(targetType, name));
		}

		private class RemappingBuildPlan
			: IBuildPlanPolicy
		{
			void IBuildPlanPolicy.BuildUp(IBuilderContext context)
			{
				// The nested context is seeded with the outer Existing, so a supplied object is
				// passed through the nested build rather than discarded.
				context.Existing = context.NewBuildUp(new NamedTypeBuildKey(context.BuildKey.Type, context.BuildKey.Name), t =>
				{
					t.Existing = context.Existing;
				});
			}
		}
	}
}
