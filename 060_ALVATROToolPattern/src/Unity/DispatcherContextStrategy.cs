/*
 * A build strategy that makes certain objects get built on a dispatcher's thread. Before each
 * build it looks for a per-registration dispatcher policy. Without one, it checks whether the
 * requested or mapped type derives from DispatcherObject or ResourceDictionary, and if so uses the
 * application's dispatcher. When the current thread lacks access, it reruns the whole build
 * synchronously on that dispatcher and marks the outer build complete.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.Practices.ObjectBuilder2;

namespace ALVATRO.ToolPattern.Unity
{
	internal class DispatcherContextStrategy
		: IBuilderStrategy
	{
		public void PostBuildUp(IBuilderContext context)
		{
		}

		public void PostTearDown(IBuilderContext context)
		{
		}

		public void PreBuildUp(IBuilderContext context)
		{
			var dispatcherContext = context.Policies.Get<IDispatcherContextPolicy>(context.BuildKey);
			if(dispatcherContext != null)
			{
				// The policy is cleared before rebuilding so the nested build on the dispatcher
				// thread does not find it again and loop. It is cleared even when the thread
				// already has access.
				context.Policies.Set<IDispatcherContextPolicy>(null, context.BuildKey);
				if(!dispatcherContext.Dispatcher.CheckAccess())
				{
					dispatcherContext.Dispatcher.Invoke(new Action<IBuilderContext>(c =>
					{
						c.Existing = c.NewBuildUp(c.BuildKey);
					}), context);
					// BuildComplete stops the remaining strategies of the outer build; the nested
					// build has already set its Existing.
					context.BuildComplete = true;
				}
			}
			else if(this.IsDispatcherRequired(context))
			{
				if(!Application.Current.Dispatcher.CheckAccess())
				{
					Application.Current.Dispatcher.Invoke(new Action<IBuilderContext>(c =>
					{
						c.Existing = c.NewBuildUp(c.BuildKey);
					}), context);
					context.BuildComplete = true;
				}
			}
		}

		private bool IsDispatcherRequired(IBuilderContext context)
		{
			if(IsDispatcherRequired(context.BuildKey.Type))
			{
				return true;
			}
			var policy = context.Policies.Get<IBuildKeyMappingPolicy>(context.BuildKey);
			// Also checks the mapped target type, so a registration from an interface to a
			// dispatcher-bound class is still routed.
			return policy != null && IsDispatcherRequired(policy.Map(context.BuildKey, null).Type);
		}

		private bool IsDispatcherRequired(Type type)
		{
			// IsSubclassOf excludes the base types themselves: a plain ResourceDictionary is not
			// routed, only classes that derive from it.
			return type.IsSubclassOf(typeof(System.Windows.Threading.DispatcherObject)) || type.IsSubclassOf(typeof(ResourceDictionary));
		}

		public void PreTearDown(IBuilderContext context)
		{
		}
	}
}
