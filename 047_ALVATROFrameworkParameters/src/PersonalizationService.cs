using System;
using System.ComponentModel;
using System.Windows;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Parameters.Contexts;
using ALVATRO.ToolPattern.Personalization;
using ALVATRO.ToolPattern.Security;

namespace ALVATRO.Framework.Parameters
{
	/// <summary>
	/// A personalization service that enables personalizing parameters.
	/// Use <seealso cref="SetValue{T}"/> and <seealso cref="GetValue{T}"/> to set and retrieve values for parameters.
	/// <para>
	/// Please note that this service will trigger storing and loading the changes whenever the logged in user changed.
	/// </para>
	/// </summary>
	public class PersonalizationService : DisposableBase, IPersonalizationService
	{
		private readonly IParametersService parametersService;
		private readonly ISecurityManager securityManager;
		private readonly Application application;
		private const string UserScopeName = "User";

		/// <summary>
		/// An event that is triggered when the save process is requested.
		/// </summary>
		public event EventHandler SaveRequested;

		/// <summary>
		/// An event that is triggered when the load process is requested.
		/// </summary>
		public event EventHandler LoadRequested;

		/// <summary>
		/// Initializes a new instance of the <see cref="PersonalizationService"/> class.
		/// </summary>
		/// <param name="parametersService">The service used to store and retrieve the parameter values.</param>
		/// <param name="securityManager">The security manager whose login changes trigger loading and saving.</param>
		/// <param name="application">The application whose dispatcher is used for raising the events.</param>
		protected PersonalizationService(IParametersService parametersService, ISecurityManager securityManager, Application application)
		{
			Requires.NotNull(parametersService, "parametersService");

			this.parametersService = parametersService;
			this.securityManager = securityManager;
			this.application = application;

			// A null security manager is allowed; loading and saving then happen only when raised
			// by other means.
			if (securityManager != null)
			{
				securityManager.LoggedIn += this.OnSecurityManagerLoggedIn;
				securityManager.LoggingOut += this.OnSecurityManagerLoggingOut;
				securityManager.LoggedOut += this.OnSecurityManagerLoggedOut;
			}
		}

        /// <summary>
		/// Initializes a new instance of the <see cref="PersonalizationService"/> class.
        /// </summary>
        /// <param name="parametersService">The service used to store and retrieve the parameter values.</param>
        /// <param name="securityManager">The security manager whose login changes trigger loading and saving.</param>
        public PersonalizationService(IParametersService parametersService, ISecurityManager securityManager) 
			: this(parametersService, securityManager, Application.Current)
        {
        }

		/// <summary>
		/// Load listeners run on the application's dispatcher thread, so WPF-bound state can be
		/// touched safely from them.
		/// </summary>
		private void OnSecurityManagerLoggedIn(object sender, EventArgs e)
		{
			if (this.application != null && !this.application.CheckAccess())
			{
				this.application.Dispatcher.Invoke(new Action(this.OnLoadRequested));
				return;
			}

			this.OnLoadRequested();
		}

		/// <summary>
		/// Invoke is synchronous, so saving completes before logout proceeds. The cancel flag is
		/// never set.
		/// </summary>
		private void OnSecurityManagerLoggingOut(object sender, CancelEventArgs e)
		{
			if (this.application != null && !this.application.CheckAccess())
			{
				this.application.Dispatcher.Invoke(new Action(this.OnSaveRequested));
				return;
			}

			this.OnSaveRequested();
		}

		/// <summary>
		/// This is marshalled to the dispatcher, like login and logging out, so handlers run on the
		/// application's dispatcher thread.
		/// </summary>
		private void OnSecurityManagerLoggedOut(object sender, EventArgs e)
		{
			if (this.application != null && !this.application.CheckAccess())
			{
				this.application.Dispatcher.Invoke(new Action(this.OnLoadRequested));
				return;
			}

			this.OnLoadRequested();
		}

		/// <summary>
		/// Raised when load has been requested.
		/// </summary>
		private void OnLoadRequested()
		{
			if (this.LoadRequested != null)
			{
				this.LoadRequested.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raised when save has been requested.
		/// </summary>
		private void OnSaveRequested()
		{
			if (this.SaveRequested != null)
			{
				this.SaveRequested.Invoke(this, EventArgs.Empty);
			}
		}

		private void OnShellClosed(object sender, EventArgs e)
		{
			this.OnSaveRequested();
		}

		/// <summary>
		/// Resets the personalized value for the specified parameter.
		/// </summary>
		/// <param name="parameterName">The parameter to reset.</param>
		public void ResetValue(string parameterName)
		{
			this.parametersService.ResetValue(parameterName, UserScopeName);
		}

		/// <summary>
		/// Sets the personalized value for the specified parameter.
		/// </summary>
		/// <typeparam name="T">The type of the value to store.</typeparam>
		/// <param name="parameterName">The name of the parameter to change the value for.</param>
		/// <param name="value">The value to store.</param>
		public void SetValue<T>(string parameterName, T value)
		{
			this.parametersService.SetValue<T>(parameterName, UserScopeName, value);
		}

		/// <summary>
		/// Gets the personalized value for the specified parameter.
		/// </summary>
		/// <typeparam name="T">The type of the value to retrieve.</typeparam>
		/// <param name="parameterName">The name of the parameter to retrieve the value for.</param>
		/// <returns>The personalized value for the specified parameter.</returns>
		public T GetValue<T>(string parameterName)
		{
			// Only InvalidOperationException is caught, which is what XmlSerializer throws for
			// unreadable data. InvalidCastException and lookup errors still propagate.
			try
			{
				// Reads through the full scope priority strategy, not only the User scope that
				// SetValue and ResetValue target.
				return this.parametersService.GetValue<T>(parameterName);
			}
			catch (InvalidOperationException)
			{
				Logger.Warning(LogConstants.LogSource, 2u, Messages.Warning_DeserializationError, string.Empty, parameterName);
				return default(T);
			}
		}

		/// <summary>
		/// Disposes the current object.
		/// </summary>
		/// <param name="disposing">Indicates whether this method is called from the <see cref="IDisposable.Dispose"/>.</param>
		protected override void Dispose(bool disposing)
		{
			// Unsubscribes so the security manager does not keep this instance alive or call into
			// it after disposal.
			if (disposing)
			{
				if (this.securityManager != null)
				{
					this.securityManager.LoggedIn -= this.OnSecurityManagerLoggedIn;
					this.securityManager.LoggingOut -= this.OnSecurityManagerLoggingOut;
					this.securityManager.LoggedOut -= this.OnSecurityManagerLoggedOut;
				}
			}
		}
	}
}
