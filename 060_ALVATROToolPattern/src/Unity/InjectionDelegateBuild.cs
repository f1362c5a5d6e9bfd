/*
 * Lets a delegate build a registration. The delegate is either a raw callback that receives the
 * whole builder context, or a function of type and name whose result fills in the object when none
 * exists yet. Either form is wrapped in a build plan stored under the registration's type and
 * name.
 */
using System;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity
{
	public class InjectionDelegateBuild
		: InjectionMember
	{
		private readonly Action<IBuilderContext> builder;

		/// <summary>
		/// The raw form runs on every build with no Existing check, so the callback itself decides
		/// whether to replace an object that is already present.
		/// </summary>
		public InjectionDelegateBuild(Action<IBuilderContext> builder)
		{
			Requires.NotNull(builder, "builder");
			this.builder = builder;
		}

		public InjectionDelegateBuild(Func<Type, string, object> builder)
		{
			Requires.NotNull(builder, "builder");
			this.builder = context =>
			{
				if(context.Existing == null)
				{
					// For example, resolving type Foo with name "main" calls builder(typeof(Foo),
					// "main") and stores the result as the built object.
					context.Existing = builder.Invoke(context.BuildKey.Type, context.BuildKey != null ? context.BuildKey.Name : null);
				}				
			};
		}

		public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies)
		{
			Type targetType = implementationType ?? serviceType;
			policies.Set<IBuildPlanPolicy>(
				new DelegateBuildPlan(this.builder),
				new NamedTypeBuildKey(targetType, name));
		}

		private class DelegateBuildPlan
			: IBuildPlanPolicy
		{
			private readonly Action<IBuilderContext> builder;

			internal DelegateBuildPlan(Action<IBuilderContext> builder)
			{
				this.builder = builder;
			}

			void IBuildPlanPolicy.BuildUp(IBuilderContext context)
			{
				this.builder.Invoke(context);
			}
		}
	}
}
