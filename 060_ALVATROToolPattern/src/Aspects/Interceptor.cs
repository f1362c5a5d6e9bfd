using PostSharp.Aspects;
using PostSharp.Extensibility;
using System;
using System.Reflection;
namespace ALVATRO.ToolPattern.Aspects
{
	/// <summary>
	/// An attribute which uses AOP to introduce interception logics on target method execution.
	/// </summary>
	[System.Serializable, MulticastAttributeUsage(MulticastTargets.Method, TargetTypeAttributes = MulticastAttributes.UserGenerated, TargetMemberAttributes = MulticastAttributes.Managed | MulticastAttributes.NonAbstract | MulticastAttributes.Instance | MulticastAttributes.Static | MulticastAttributes.AnyVisibility, AllowMultiple = false), AttributeUsage(AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Assembly | AttributeTargets.Property)]
	public sealed class InterceptAttribute : PostSharp.Aspects.MethodInterceptionAspect
	{
		/// <summary>
		/// Not serialized: these are set again in RuntimeInitialize for each method at run time.
		/// </summary>
		[System.NonSerialized]
		private System.Reflection.MethodBase method;
		[System.NonSerialized]
		private ALVATRO.ToolPattern.Aspects.PolicySet policySet;
		/// <summary>
		/// Gets or set the type of policy set provider.
		/// </summary>
		public System.Type ProviderType
		{
			get;
			set;
		}
		/// <summary>
		/// Handles interception logic on the target method execution.
		/// </summary>
		/// <param name="eventArgs"></param>
		[System.Diagnostics.DebuggerStepThrough]
		public override void OnInvoke(PostSharp.Aspects.MethodInterceptionArgs eventArgs)
		{
			new ALVATRO.ToolPattern.Aspects.Invocation(this.method, eventArgs).Proceed(this.policySet);
		}
		/// <summary>
		/// Does necessary initializations to make up to the interception.
		/// </summary>
		/// <param name="method"></param>
		public override void RuntimeInitialize(System.Reflection.MethodBase method)
		{
			this.method = method;
			ALVATRO.ToolPattern.Aspects.IPolicySetProvider policySetProvider = null;
			// A ProviderType that is null or does not implement IPolicySetProvider is ignored
			// without error, and the default set is used.
			if (typeof(ALVATRO.ToolPattern.Aspects.IPolicySetProvider).IsAssignableFrom(this.ProviderType))
			{
				// Needs a public parameterless constructor; one provider is created per
				// intercepted method.
				policySetProvider = (ALVATRO.ToolPattern.Aspects.IPolicySetProvider)System.Activator.CreateInstance(this.ProviderType);
			}
			this.policySet = ((policySetProvider != null) ? policySetProvider.GetPolicySet() : ALVATRO.ToolPattern.Aspects.PolicySet.Default);
		}
	}
	/// <summary>
	/// Manages <see cref="T:ALVATRO.ToolPattern.Aspects.IInterceptionPolicy" />.
	/// </summary>
	public class InterceptionManager : ALVATRO.ToolPattern.ComponentModel.ComponentBase,ALVATRO.ToolPattern.Aspects.IInterceptionManager
	{
		/// <summary>
		/// Same key the one-argument constructor passes as the parameter name.
		/// </summary>
		private const string DefaultPolicies = "http://zallanex-electric.com/parameters/interception/policies/default";
		private readonly ALVATRO.ToolPattern.Parameters.IParametersService parametersService;
		private readonly string parameterName;
		private readonly ALVATRO.ToolPattern.Aspects.PolicySet policySet;
		/// <summary>
		/// Snapshot of each policy's Enabled state taken at construction; Dispose writes it back,
		/// so runtime toggles do not outlive the manager.
		/// </summary>
		private readonly ALVATRO.ToolPattern.Aspects.PolicySetSettings settings;
		/// <summary>
		/// Gets all installed interception policies.
		/// </summary>
		public ALVATRO.ToolPattern.Aspects.PolicySet Policies
		{
			get
			{
				base.CheckInitialized();
				return this.policySet;
			}
		}
		/// <summary>
		/// Creates an instance of <see cref="T:InterceptionManager" />.
		/// </summary>
		/// <param name="parametersService"></param>
		public InterceptionManager(ALVATRO.ToolPattern.Parameters.IParametersService parametersService, string parameterName, ALVATRO.ToolPattern.Aspects.PolicySet policySet)
		{
			ALVATRO.ToolPattern.Requires.NotNull<ALVATRO.ToolPattern.Parameters.IParametersService>(parametersService, "parametersService");
			ALVATRO.ToolPattern.Requires.NotNullOrEmpty(parameterName, "parameterName");
			ALVATRO.ToolPattern.Requires.NotNull<ALVATRO.ToolPattern.Aspects.PolicySet>(policySet, "policySet");
			this.parametersService = parametersService;
			this.parameterName = parameterName;
			this.policySet = policySet;
			this.settings = new ALVATRO.ToolPattern.Aspects.PolicySetSettings(policySet);
		}
		/// <summary>
		/// Creates an instance of <see cref="T:InterceptionManager" />.
		/// </summary>
		/// <param name="parametersService"></param>
		public InterceptionManager(ALVATRO.ToolPattern.Parameters.IParametersService parametersService) : this(parametersService, "http://zallanex-electric.com/parameters/interception/policies/default", ALVATRO.ToolPattern.Aspects.PolicySet.Default)
		{
		}
		/// <summary>
		/// Does necessary initializations.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.parametersService.ParameterValueChanged += new System.EventHandler<ALVATRO.ToolPattern.Parameters.ParameterValueChangedEventArgs>(this.OnParameterValueChanged);
			this.PerformUpdate();
		}
		private void PerformUpdate()
		{
			// A missing stored value gives null, and then the current policy states are left as
			// they are.
			ALVATRO.ToolPattern.Aspects.PolicySetSettings policySetSettings = this.parametersService.GetValue<ALVATRO.ToolPattern.Aspects.PolicySetSettings>(this.parameterName, null);
			if (policySetSettings != null)
			{
				this.UpdatePolicies(policySetSettings);
			}
		}
		private void UpdatePolicies(ALVATRO.ToolPattern.Aspects.PolicySetSettings settings)
		{
			bool enabled;
			foreach (ALVATRO.ToolPattern.Aspects.IInterceptionPolicy current in this.Policies)
			{
				// Policies absent from the settings keep their state; a setter is only called on a
				// real change, so PolicySet caches are cleared only when needed.
				if (settings.TryGetValue(current.Name, out enabled) && current.Enabled != enabled)
				{
					current.Enabled = enabled;
				}
			}
		}
		private void OnParameterValueChanged(object sender, ALVATRO.ToolPattern.Parameters.ParameterValueChangedEventArgs e)
		{
			// Other parameters are ignored; only this manager's key triggers a reload.
			if (e.ParameterName == this.parameterName)
			{
				this.PerformUpdate();
			}
		}
		/// <summary>
		/// Clean-up after the interceptor has been disposed.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.parametersService.ParameterValueChanged -= new System.EventHandler<ALVATRO.ToolPattern.Parameters.ParameterValueChangedEventArgs>(this.OnParameterValueChanged);
				// Restores the enabled states captured at construction after unsubscribing, so a
				// late change event cannot override the restore.
				this.UpdatePolicies(this.settings);
			}
		}
	}
	/// <summary>
	/// Represents an interceptor which proceeds the execution.
	/// </summary>
	public class Interceptor :ALVATRO.ToolPattern.Aspects.IInterceptor
	{
		/// <summary>
		/// Gets or sets the priority identifying the execution order among multiple interceptors (default is 0).
		/// </summary>
		/// <remarks>
		/// The greater the value is, the earlier the interceptor will be invoked.
		/// </remarks>
		public int Priority
		{
			get;
			set;
		}
		/// <summary>
		/// Provides a wrapper that encloses the <see cref="T:ALVATRO.ToolPattern.Aspects.IInvocation" /> and a specific typeof execution logics.
		/// </summary>
		/// <param name="invocation"></param>
		public void Intercept(ALVATRO.ToolPattern.Aspects.IInvocation invocation)
		{
			// If Proceed throws, PostProceed is skipped; overrides needing cleanup must handle
			// that themselves.
			this.PreProceed(invocation);
			this.Proceed(invocation);
			this.PostProceed(invocation);
		}
		/// <summary>
		/// Actions that should occur before the target method execution.
		/// </summary>
		/// <param name="invocation"></param>
		protected virtual void PreProceed(ALVATRO.ToolPattern.Aspects.IInvocation invocation)
		{
		}
		/// <summary>
		/// Performs the actual target method execution.
		/// </summary>
		/// <param name="invocation"></param>
		protected virtual void Proceed(ALVATRO.ToolPattern.Aspects.IInvocation invocation)
		{
			// Passes control to the next interceptor in the chain, or to the target method once
			// all have run.
			invocation.Proceed();
		}
		/// <summary>
		/// Actions that should occur after the target method execution.
		/// </summary>
		/// <param name="invocation"></param>
		protected virtual void PostProceed(ALVATRO.ToolPattern.Aspects.IInvocation invocation)
		{
		}
	}
}
