namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
	using System;
	using System.ServiceModel.Dispatcher;
	using System.ServiceModel;
	using Microsoft.Practices.Unity;
	using CommonServiceLocator;

	/// <summary>
	/// Operation Invoker responsible for session 
	/// </summary>
	internal class SessionConnector : IOperationInvoker
	{
		# region Private Members

		/// <summary>
		/// Service Locator from framework
		/// </summary>
		private readonly IServiceLocator serviceLocator;

		/// <summary>
		/// OperationInvoker to be decorated
		/// </summary>
		private readonly IOperationInvoker innerOperationInvoker;

		/// <summary>
		/// Session Establishing Strategy based on SessionControllingMode
		/// </summary>
		private ISessionEstablishingStrategy sessionEstablishingStrategy;

		#endregion

		#region IOperationInvoker

		/// <summary>
		/// Property from IOperationInvoker, taken from the decorated invoker.
		/// </summary>
		public bool IsSynchronous
		{
			// Delegated so WCF picks the same sync or async path the wrapped invoker would use.
			get { return this.innerOperationInvoker.IsSynchronous; }
		}

		#endregion

		#region Properties

		#region Service Locator

		/// <summary>
		/// Service Locator
		/// </summary>
		internal IServiceLocator ServiceLocator
		{
			get { return this.serviceLocator; }
		}

		#endregion

		#region Session Controlling Mode

		/// <summary>
		/// Session Controlling Mode
		/// </summary>
		internal SessionControllingMode SessionControllingMode { get; set; }

		#endregion

		#region Session Controller

		/// <summary>
		/// Type of Session Controller
		/// </summary>
		internal Type SessionController { get; set; }

		#endregion

		#region Service Contract Type

		/// <summary>
		/// ServiceContractType
		/// </summary>
		internal Type ServiceContractType { get; set; }

		#endregion

		#region Operation Name

		/// <summary>
		/// OperationName
		/// </summary>
		internal string OperationName { get; set; }

		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="servicelocator">ServiceLocator used for Unity Integration</param>
		/// <param name="operationInvoker">OperationInvoker to be decorated</param>
		internal SessionConnector(IServiceLocator servicelocator, IOperationInvoker operationInvoker)
		{
			this.serviceLocator = servicelocator;
			this.innerOperationInvoker = operationInvoker;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Internal Method to initialize SessionConnector based on SessionControllingMode
		/// </summary>
		internal void Initialize()
		{
			// Any mode other than PerInstance falls back to the per-call strategy.
			if (this.SessionControllingMode == SessionControllingMode.PerInstance)
			{
				this.sessionEstablishingStrategy = new PerInstanceStrategy();
			}
			else
			{
				// Initialize must run after SessionControllingMode is set and before any Invoke,
				// or the strategy field is null.
				this.sessionEstablishingStrategy = new PerCallStrategy(this);
			}
		}

		/// <summary>
		/// Method from IOperationInvoker.
		/// Allocate memory for Parameters array
		/// </summary>
		/// <returns>Allocated memory for operation parameters</returns>
		public object[] AllocateInputs()
		{
			return this.innerOperationInvoker.AllocateInputs();
		}

		/// <summary>
		/// Method from IOperationInvoker.
		/// </summary>
		/// <param name="instance">Service Interface</param>
		/// <param name="inputs">Input Parameters</param>
		/// <param name="outputs">Output Parameters</param>
		/// <returns>Result of Operation</returns>
		public object Invoke(object instance, object[] inputs, out object[] outputs)
		{
			// The strategy may return a different service object than the one WCF supplied; the
			// inner invoker runs against that object.
			var service = this.sessionEstablishingStrategy.JoinSession(instance, inputs);
			try
			{
				return this.innerOperationInvoker.Invoke(service, inputs, out outputs);
			}
			finally
			{
				// Leave runs even if the inner invoke throws, so the client is always detached
				// from the session.
				this.sessionEstablishingStrategy.LeaveSession();
			}
		}

		/// <summary>
		/// Method from IOperationInvoker. Joins the session and begins the asynchronous operation.
		/// </summary>
		/// <param name="instance">Service Interface</param>
		/// <param name="inputs">Input Parameters</param>
		/// <param name="callback">Completion callback</param>
		/// <param name="state">Caller state</param>
		/// <returns>Asynchronous result of the decorated invoker</returns>
		public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
		{
			// Join happens at begin and leave at end; the strategy state spans both halves of the
			// call.
			var service = this.sessionEstablishingStrategy.JoinSession(instance, inputs);
			try
			{
				return this.innerOperationInvoker.InvokeBegin(service, inputs, callback, state);
			}
			catch
			{
				// InvokeEnd is not called when the begin throws, so the client leaves here.
				this.sessionEstablishingStrategy.LeaveSession();
				throw;
			}
		}

		/// <summary>
		/// Method from IOperationInvoker. Leaves the session and ends the asynchronous operation.
		/// </summary>
		/// <param name="instance">Service Interface</param>
		/// <param name="outputs">Output Parameters</param>
		/// <param name="result">Asynchronous result</param>
		/// <returns>Result of Operation</returns>
		public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
		{
			// Leaving runs before the inner end, so the client is detached even if InvokeEnd then
			// throws.
			this.sessionEstablishingStrategy.LeaveSession();
			return this.innerOperationInvoker.InvokeEnd(instance, out outputs, result);
		}

		#endregion
	}
}
