/*
 * Runs an intercepted method call through a chain of interceptors chosen by policy. Invocation
 * asks a PolicySet for the interceptors that match the target type and method. Each interceptor
 * calls back into Proceed, which moves a shared index forward until the original method runs.
 * PolicySet caches one PolicySetItem per type and method pair, holding the matching policies. That
 * item lazily builds an ordered interceptor array from the enabled policies and drops it whenever
 * one of those policies raises Changed. PolicyBase raises Changed when Enabled flips, which is how
 * toggling a policy reaches chains that are already cached.
 */
using Microsoft.Practices.Unity;
using PostSharp.Aspects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
namespace ALVATRO.ToolPattern.Aspects
{
	internal class Invocation :ALVATRO.ToolPattern.Aspects.IInvocation
	{
		private readonly System.Reflection.MethodBase method;
		private readonly PostSharp.Aspects.MethodInterceptionArgs eventArgs;
		/// <summary>
		/// Starts at -1 so that the first Proceed call lands on interceptor 0.
		/// </summary>
		private int index = -1;
		private ALVATRO.ToolPattern.Aspects.IInterceptor[] interceptors;
		public System.Type TargetType
		{
			get
			{
				return this.eventArgs.Method.DeclaringType;
			}
		}
		public System.Reflection.MethodBase Method
		{
			get
			{
				return this.method;
			}
		}
		public object Target
		{
			get
			{
				return this.eventArgs.Instance;
			}
		}
		public object[] Arguments
		{
			get
			{
				return this.eventArgs.Arguments.ToArray();
			}
		}
		/// <summary>
		/// Setting this, for example in PostProceed, replaces the value the intercepted call
		/// returns to its caller.
		/// </summary>
		public object ReturnValue
		{
			get
			{
				return this.eventArgs.ReturnValue;
			}
			set
			{
				this.eventArgs.ReturnValue = value;
			}
		}
		[System.Diagnostics.DebuggerStepThrough]
		internal Invocation(System.Reflection.MethodBase method, PostSharp.Aspects.MethodInterceptionArgs eventArgs)
		{
			this.method = method;
			this.eventArgs = eventArgs;
		}
		/// <summary>
		/// Entry point for a call: it fetches the interceptor chain once and starts walking it.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		internal void Proceed(ALVATRO.ToolPattern.Aspects.PolicySet policySet)
		{
			this.interceptors = policySet.Intercept(this.TargetType, this.Method);
			this.Proceed();
		}
		/// <summary>
		/// Each call advances one step. With two interceptors, the first Proceed sets index 0 and
		/// runs interceptor 0. Its Proceed sets 1 and runs interceptor 1, and that one's Proceed
		/// sets 2, which equals Length, so the real method runs. An empty chain runs the method at
		/// once. An interceptor that never calls Proceed skips the rest of the chain and the method
		/// itself.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public void Proceed()
		{
			this.index++;
			if (this.interceptors.Length == this.index)
			{
				this.eventArgs.Proceed();
				return;
			}
			this.interceptors[this.index].Intercept(this);
		}
	}
	/// <summary>
	/// Represents a basic policy used to create interception policies.
	/// </summary>
	public abstract class PolicyBase : ALVATRO.ToolPattern.Aspects.IInterceptionPolicy
	{
		/// <summary>
		/// A policy starts disabled, so it contributes no interceptors until Enabled is set to
		/// true.
		/// </summary>
		private bool enabled;
		/// <summary>
		/// Gets the name of this policy.
		/// </summary>
		public string Name
		{
			get;
			private set;
		}
		/// <summary>
		/// Gets or sets if the policy is enabled.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				// Changed is raised only on a real transition, so assigning the same value again
				// does not invalidate cached chains.
				if (this.enabled != value)
				{
					this.enabled = value;
					this.OnChanged();
				}
			}
		}
		/// <summary>
		/// Gets the <see cref="T:ALVATRO.ToolPattern.Aspects.IInterceptor" />s used by this policy.
		/// </summary>
		public ALVATRO.ToolPattern.Aspects.IInterceptor[] Interceptors
		{
			get;
			private set;
		}
		/// <summary>
		/// Raised when interceptors provided by this policy has been changed. 
		/// </summary>
		public event System.EventHandler Changed;
		/// <summary>
		/// Creates an instance.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="interceptors"></param>
		protected PolicyBase(string name, ALVATRO.ToolPattern.Aspects.IInterceptor[] interceptors)
		{
			ALVATRO.ToolPattern.Requires.NotNullOrEmpty(name, "name");
			ALVATRO.ToolPattern.Requires.NullOrNotNullElements<ALVATRO.ToolPattern.Aspects.IInterceptor>(interceptors, "interceptors");
			this.Name = name;
			// A null interceptor list becomes an empty array, so PolicySetItem can flatten
			// Interceptors without a null check.
			this.Interceptors = (interceptors ?? new ALVATRO.ToolPattern.Aspects.IInterceptor[0]);
		}
		/// <summary>
		/// Determines if the specified <paramref name="targetType" /> and <paramref name="method" /> match this policy.
		/// </summary>
		/// <param name="targetType"></param>
		/// <param name="method"></param>
		/// <returns></returns>
		public abstract bool Matches(System.Type targetType, System.Reflection.MethodBase method);
		/// <summary>
		/// Called when the policies used by this set have changed.
		/// </summary>
		protected virtual void OnChanged()
		{
			Event.Raise(this.Changed, this);
		}
	}
	/// <summary>
	/// Builds a separate Unity container from the "interception" configuration section and returns
	/// every IInterceptionPolicy registered there. It returns null when the section is absent.
	/// </summary>
	internal static class PolicyProvider
	{
		internal static ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] GetPolicies()
		{
			Microsoft.Practices.Unity.Configuration.UnityConfigurationSection section = ALVATRO.ToolPattern.Configuration.ApplicationConfigurationAccessor.Current.GetSection<Microsoft.Practices.Unity.Configuration.UnityConfigurationSection>("interception");
			if (section != null)
			{
				Microsoft.Practices.Unity.UnityContainer unityContainer = new Microsoft.Practices.Unity.UnityContainer();
				section.Configure(unityContainer);
				return unityContainer.ResolveAll<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy>(new Microsoft.Practices.Unity.ResolverOverride[0]).ToArray<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy>();
			}
			return null;
		}
	}
	/// <summary>
	/// Represents a collection of interception policies.
	/// </summary>
	public class PolicySet :System.Collections.Generic.IEnumerable<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy>,System.Collections.IEnumerable
	{
		/// <summary>
		/// Cached state for one type and method pair: it holds the policies that matched, plus
		/// their combined interceptor array, which is rebuilt after any of those policies changes.
		/// </summary>
		private class PolicySetItem :ALVATRO.ToolPattern.ComponentModel.DisposableBase
		{
			private readonly ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] policies;
			private readonly object syncObject = new object();
			private ALVATRO.ToolPattern.Aspects.IInterceptor[] interceptors;
			/// <summary>
			/// Uses double-checked locking: the field is read once into a local, then checked again
			/// under the lock before building. Interceptors from enabled policies are taken in
			/// policy order, and one already in the list is skipped. A nonzero priority is inserted
			/// before the first entry with a lower priority, while zero is appended at the end.
			/// Example: arriving priorities 0, 5, 3 give [5, 3, 0].
			/// </summary>
			internal ALVATRO.ToolPattern.Aspects.IInterceptor[] Interceptors
			{
				get
				{
					ALVATRO.ToolPattern.Aspects.IInterceptor[] result = this.interceptors;
					if (result == null)
					{
						lock (this.syncObject)
						{
							result = this.interceptors;
							if (result == null)
							{
								System.Collections.Generic.List<ALVATRO.ToolPattern.Aspects.IInterceptor> list = new System.Collections.Generic.List<ALVATRO.ToolPattern.Aspects.IInterceptor>();
								using (System.Collections.Generic.IEnumerator<ALVATRO.ToolPattern.Aspects.IInterceptor> enumerator = (from p in this.policies
								where p.Enabled
								select p).SelectMany((ALVATRO.ToolPattern.Aspects.IInterceptionPolicy p) => p.Interceptors).GetEnumerator())
								{
									while (enumerator.MoveNext())
									{
										ALVATRO.ToolPattern.Aspects.IInterceptor current = enumerator.Current;
										if (!list.Contains(current))
										{
											if (current.Priority != 0)
											{
												// FindIndex returns -1 when no entry has a lower
												// priority, for example for a negative priority, and
												// that case falls through to Add.
												int insertIndex = list.FindIndex((ALVATRO.ToolPattern.Aspects.IInterceptor i) => i.Priority < current.Priority);
												if (insertIndex != -1)
												{
													list.Insert(insertIndex, current);
													continue;
												}
											}
											list.Add(current);
										}
									}
								}
								result = list.ToArray();
								this.interceptors = result;
							}
						}
					}
					return result;
				}
			}
			/// <summary>
			/// Subscribes to every policy so that enabling or disabling any of them clears this
			/// item's cached array.
			/// </summary>
			internal PolicySetItem(ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] policies)
			{
				this.policies = policies;
				this.Initialize();
			}
			private void Initialize()
			{
				ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] array = this.policies;
				for (int i = 0; i < array.Length; i++)
				{
					ALVATRO.ToolPattern.Aspects.IInterceptionPolicy policy = array[i];
					policy.Changed += new System.EventHandler(this.OnPolicyChanged);
				}
			}
			/// <summary>
			/// Clearing under the same lock as the build means the next read of Interceptors
			/// rebuilds from the current Enabled flags.
			/// </summary>
			private void OnPolicyChanged(object sender, System.EventArgs e)
			{
				lock (this.syncObject)
				{
					this.interceptors = null;
				}
			}
			/// <summary>
			/// Detaches from the policies' Changed events, which otherwise keep this item
			/// referenced.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] array = this.policies;
					for (int i = 0; i < array.Length; i++)
					{
						ALVATRO.ToolPattern.Aspects.IInterceptionPolicy policy = array[i];
						policy.Changed -= new System.EventHandler(this.OnPolicyChanged);
					}
				}
			}
		}
		private readonly ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] policies;
		private readonly object syncObject = new object();
		/// <summary>
		/// Maps a type and method pair to a PolicySetItem. Hashtable allows reads alongside a
		/// single writer, which is why the first lookup is unlocked and writes happen under
		/// syncObject.
		/// </summary>
		private readonly System.Collections.Hashtable cache = new System.Collections.Hashtable();
		/// <summary>
		/// Gets the default <see cref="T:ALVATRO.ToolPattern.Aspects.PolicySet" />.
		/// </summary>
		public static ALVATRO.ToolPattern.Aspects.PolicySet Default
		{
			get;
			private set;
		}
		/// <summary>
		/// Default holds only the configured policies, with no parent, and is empty when the
		/// configuration section is missing.
		/// </summary>
		static PolicySet()
		{
			ALVATRO.ToolPattern.Aspects.PolicySet.Default = new ALVATRO.ToolPattern.Aspects.PolicySet(ALVATRO.ToolPattern.Aspects.PolicyProvider.GetPolicies(), null);
		}
		/// <summary>
		/// Creates an instance of <see cref="T:ALVATRO.ToolPattern.Aspects.PolicySet" />.
		/// </summary>
		/// <param name="policies"></param>
		/// <param name="parent"></param>
		private PolicySet(ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] policies, ALVATRO.ToolPattern.Aspects.PolicySet parent)
		{
			ALVATRO.ToolPattern.Requires.NullOrNotNullElements<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy>(policies, "policies");
			ALVATRO.ToolPattern.Requires.NullOrNotNullElements<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy>(parent, "parent");
			ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] first = policies ?? new ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[0];
			System.Collections.Generic.IEnumerable<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy> second = parent ?? System.Linq.Enumerable.Empty<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy>();
			this.policies = (from p in first.Union(second)
			select p).Distinct<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy>().ToArray<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy>();
		}
		/// <summary>
		/// Creates an instance of <see cref="T:ALVATRO.ToolPattern.Aspects.PolicySet" />.
		/// </summary>
		/// <param name="policies"></param>
		public PolicySet(ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] policies) : this(policies, ALVATRO.ToolPattern.Aspects.PolicySet.Default)
		{
		}
		/// <summary>
		/// Determines the interceptors used for the specified target.
		/// </summary>
		/// <param name="targetType"></param>
		/// <param name="method"></param>
		/// <returns></returns>
		public ALVATRO.ToolPattern.Aspects.IInterceptor[] Intercept(System.Type targetType, System.Reflection.MethodBase method)
		{
			// Matches is evaluated once per distinct type and method pair, and later calls reuse
			// the cached item. Enabled changes are still picked up through PolicySetItem.
			System.Func<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy, bool> matching = (ALVATRO.ToolPattern.Aspects.IInterceptionPolicy p) => p.Matches(targetType, method);
			Pair<System.Type, System.Reflection.MethodBase> key = Pair.Make<System.Type, System.Reflection.MethodBase>(targetType, method);
			ALVATRO.ToolPattern.Aspects.PolicySet.PolicySetItem policySetItem = (ALVATRO.ToolPattern.Aspects.PolicySet.PolicySetItem)this.cache[key];
			if (policySetItem == null)
			{
				lock (this.syncObject)
				{
					policySetItem = (ALVATRO.ToolPattern.Aspects.PolicySet.PolicySetItem)this.cache[key];
					if (policySetItem == null)
					{
						System.Collections.Generic.List<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy> list = new System.Collections.Generic.List<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy>();
						ALVATRO.ToolPattern.Aspects.IInterceptionPolicy[] array = this.policies;
						for (int i = 0; i < array.Length; i++)
						{
							ALVATRO.ToolPattern.Aspects.IInterceptionPolicy item = array[i];
							if (matching(item))
							{
								list.Add(item);
							}
						}
						policySetItem = new ALVATRO.ToolPattern.Aspects.PolicySet.PolicySetItem(list.ToArray());
						this.cache[key] = policySetItem;
					}
				}
			}
			return policySetItem.Interceptors;
		}
		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.
		/// </returns>
		public System.Collections.Generic.IEnumerator<ALVATRO.ToolPattern.Aspects.IInterceptionPolicy> GetEnumerator()
		{
			foreach (ALVATRO.ToolPattern.Aspects.IInterceptionPolicy current in this.policies)
			{
				yield return current;
			}
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
