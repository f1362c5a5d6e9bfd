/*
 * Keeps one logged-in token for the client and answers login, logout, role and permission
 * questions by calling an ISecurityService that is fetched lazily and rebuilt when its WCF channel
 * is closing, closed or faulted. Every service call goes through Execute, which turns
 * communication and timeout failures into the ServiceException event and a default result.
 * Permission checks use the token of the session manager's thread session, and the service
 * validates that token first; an expired or invalid token raises TokenExpired or TokenNotValid and
 * then logs the user out without the cancellable LoggingOut event. Authenticate creates and
 * activates a session under the global scope, and LogoutUser deletes it.
 */
namespace ALVATRO.Framework.Security
{
	#region USINGS
	using System;
	using System.ServiceModel;
	using ALVATRO.ToolPattern;
	using ALVATRO.ToolPattern.Security.Entities;
	using CommonServiceLocator;
	using ALVATRO.ToolPattern.Presentation.Dialogs;
	using ALVATRO.ToolPattern.Security;
	using ALVATRO.ToolPattern.Security.Exceptions;
	using Communication;
	using ALVATRO.ToolPattern.ServiceManagement.Clients;
	using Providers;
	#endregion
	public class SecurityManager : ISecurityManager, ITokenAccessor
	{
		#region Private variables
		/// <summary>
		/// Token returned by the last successful Authenticate or RenewSecurityToken; null means
		/// nobody is logged in, which makes Authenticate(credentials) allowed and LogoutUser a
		/// no-op.
		/// </summary>
		private ISecurityToken securityTokenAfterLogin;
		private ISecuritySessionManager _sessionManager;
		private string _securityServiceName;
		private ISecurityService _securityService;
		private IMessageDialog _messageDialog;
		#endregion
		#region Properties
		private IServiceLocator ServiceLocator
		{
			get;
			set;
		}

		private string SecurityServiceEndpointUrl
		{
			get;
			set;
		}

		public ISecuritySessionManager SessionManager
		{
			get
			{
				// Falls back to the locator only while no manager was set, so a manager given to a
				// constructor always wins.
				return _sessionManager ?? (_sessionManager = ServiceLocator.GetInstance<ISecuritySessionManager>());
			}
			private set
			{
				_sessionManager = value;
			}
		}

		private string SecurityServiceName
		{
			get
			{
				return _securityServiceName;
			}
			set
			{
				_securityServiceName = value;
				// Dropping the cached service makes the next SecurityService read build a new one
				// from the new name.
				SecurityService = null;
			}
		}

		public ISecurityService SecurityService
		{
			get
			{
				// Passes the backing field by reference, so a missing or dead proxy is replaced
				// and cached before it is returned.
				CheckSecurityServiceState(ref _securityService);
				return _securityService;
			}
			private set
			{
				_securityService = value;
			}
		}

		public IMessageDialog MessageDialog
		{
			get
			{
				return _messageDialog ?? (_messageDialog = ServiceLocator.GetInstance<IMessageDialog>());
			}
		}

		/// <summary>
		/// Result of the previous IsAuthenticated read, kept so LoggedOut is raised only on a
		/// change from true to false.
		/// </summary>
		private bool WasAuthenticated
		{
			get;
			set;
		}

		public bool IsAuthenticated
		{
			get
			{
				bool authenticated = false;

				// With no login token the getter skips the service entirely and stores false.
				if (securityTokenAfterLogin != null)
				{
					try
					{
						// An expired or invalid token logs the user out through the accessor
						// handlers, and the getter returns false without updating
						// WasAuthenticated; a communication failure here is swallowed by Execute
						// and the check goes on.
						Execute(() => SecurityService.ValidateToken(securityTokenAfterLogin.Value.AsSerializable()));
					}
					catch (TokenExpiredException)
					{
						AsTokenAccessor.OnTokenExpired(securityTokenAfterLogin.Value);
						return false;
					}
					catch (TokenNotValidException)
					{
						AsTokenAccessor.OnTokenNotValid(securityTokenAfterLogin.Value);
						return false;
					}

					// A faulted call yields false through Execute, so a lost connection can also
					// count as a logout below.
					authenticated = Execute(() => SecurityService.IsAuthenticated(securityTokenAfterLogin));

					if (WasAuthenticated && !authenticated)
					{
						WasAuthenticated = false;
						// Only the LoggedOut event is raised here, with a null token; the stored
						// login token is kept.
						AsTokenAccessor.OnLoggedOut(null);
					}
				}

				return WasAuthenticated = authenticated;
			}
		}
		public string UserName
		{
			get
			{
				// Empty string is returned both when nobody is logged in and when the token fails
				// validation.
				string userName = string.Empty;

				if (securityTokenAfterLogin != null)
				{
					try
					{
						Execute(() => SecurityService.ValidateToken(securityTokenAfterLogin.Value.AsSerializable()));
					}
					catch (TokenExpiredException)
					{
						AsTokenAccessor.OnTokenExpired(securityTokenAfterLogin.Value);
						return string.Empty;
					}
					catch (TokenNotValidException)
					{
						AsTokenAccessor.OnTokenNotValid(securityTokenAfterLogin.Value);
						return string.Empty;
					}

					userName = Execute(() => SecurityService.GetUserName(securityTokenAfterLogin));
				}

				return userName;
			}
		}

		public int MinInactivityPeriod
		{
			get;
			private set;
		}

		/// <summary>
		/// Explicit interface members are only reachable through an interface reference, so this
		/// cast lets the class call its own ITokenAccessor handlers.
		/// </summary>
		private ITokenAccessor AsTokenAccessor
		{
			get
			{
				return this;
			}
		}

		System.IdentityModel.Tokens.SecurityToken ITokenAccessor.SecurityToken
		{
			get
			{
				Guid? scopeId;
				// Reads the thread session's token without validating it, and throws
				// InvalidOperationException when the thread has no session.
				return GetSecurityToken(false, out scopeId);
			}
		}

		#endregion

		#region Events

		public event EventHandler<SecurityEventArgs> LoggedIn;

		public event EventHandler<SecurityCancelEventArgs> LoggingOut;

		public event EventHandler<SecurityEventArgs> LoggedOut;

		public event EventHandler<SecurityEventArgs> TokenExpired;

		public event EventHandler<SecurityEventArgs> TokenNotValid;

		public event EventHandler<EventArgs> ServiceException;

		#endregion

		#region Constructors

		public SecurityManager(string securityServiceName, ISecuritySessionManager sessionManager)
			: this(securityServiceName, sessionManager, CommonServiceLocator.ServiceLocator.Current) { }

		/// <summary>
		/// The base constructor runs first so ServiceLocator is set before any lazy property can
		/// need it.
		/// </summary>
		public SecurityManager(string securityServiceName, ISecuritySessionManager sessionManager, IServiceLocator serviceLocator)
			: this(serviceLocator)
		{
			Requires.NotNullOrEmpty(securityServiceName, "securityServiceName");
			Requires.NotNull(sessionManager, "sessionManager");

			// Goes through the property setter, which also clears any cached service.
			this.SecurityServiceName = securityServiceName;
			this.SessionManager = sessionManager;
		}
		
		public SecurityManager(ISecurityService securityService, ISecuritySessionManager sessionManager)
			: this(securityService, sessionManager, CommonServiceLocator.ServiceLocator.Current) { }

		public SecurityManager(ISecurityService securityService, ISecuritySessionManager sessionManager, IServiceLocator serviceLocator)
			: this(serviceLocator)
		{
			Requires.NotNull(securityService, "securityService");
			Requires.NotNull(sessionManager, "sessionManager");
			
			// Sets the field directly; the service is still replaced later if it is a
			// SecurityProvider whose channel is no longer usable.
			this.SecurityService = securityService;
			this.SessionManager = sessionManager;
		}
		
		public SecurityManager(IServiceLocator serviceLocator)
		{
			Requires.NotNull(serviceLocator, "serviceLocator");

			this.ServiceLocator = serviceLocator;
		}

		#endregion

		#region AUTHENTICATE - VALIDATE - GETUSERDETAILS

		public bool Authenticate(IAuthenticationCredentials authenticationCredentials, string configurationName)
		{
			Requires.NotNullOrEmpty(configurationName, "configurationName");
			
			// Switching the name drops the cached service, so the credentials go to the service
			// registered under configurationName.
			this.SecurityServiceName = configurationName;
			return this.Authenticate(authenticationCredentials);
		}

		public bool Authenticate(IAuthenticationCredentials authenticationCredentials)
		{
			Requires.NotNull(authenticationCredentials, "authenticationCredentials");

			if (this.securityTokenAfterLogin != null)
			{
				throw new InvalidOperationException(Messages.UserAlreadyAuthenticated);
			}

			int minInactivityPeriod = 0;
			// The lambda captures minInactivityPeriod, so the out value written by the service
			// call is visible after Execute returns; on a faulted call newToken is null and the
			// method returns false.
			var newToken = Execute(() => SecurityService.Authenticate(authenticationCredentials, out minInactivityPeriod));
			if (newToken != null)
			{
				this.securityTokenAfterLogin = newToken;
				this.MinInactivityPeriod = minInactivityPeriod;
				// Creating the session under the global scope and activating it before raising
				// LoggedIn lets handlers already see the active session.
				this.SessionManager.CreateSession(newToken.Value, SessionManager.GlobalScopeId).SetActive();
				AsTokenAccessor.OnLoggedIn(newToken.Value);
				return true;
			}

			return false;
		}

		public bool Validate(IAuthenticationCredentials authenticationCredentials)
		{
			Requires.NotNull(authenticationCredentials, "authenticationCredentials");

			return Execute(() => SecurityService.Validate(authenticationCredentials));
		}

		public bool Authenticate(ISecurityToken token)
		{
			Requires.NotNull(token, "token");

			// Unlike the credentials overload this asks the service, so a stored token that has
			// expired is logged out here and the new token is accepted.
			if (IsAuthenticated)
			{
				throw new InvalidOperationException(Messages.UserAlreadyAuthenticated);
			}

			var tokenValidated = Execute(() => SecurityService.Authenticate(token));

			if (tokenValidated)
			{
				securityTokenAfterLogin = token;
				this.SessionManager.CreateSession(token.Value, SessionManager.GlobalScopeId).SetActive();
				AsTokenAccessor.OnLoggedIn(token.Value);
			}

			return tokenValidated;
		}

		public IUserEntity GetUserDetails(string username)
		{
			// Null or empty user names return null without a service call.
			if (string.IsNullOrEmpty(username))
			{
				return null;
			}
			
			return Execute(() => SecurityService.GetUserDetails(username));
		}

		public void LogoutUser()
		{
			LogoutUser(true);
		}

		#endregion

		#region IsInRole() - HasPermission() - Demand()

		public bool IsInRole(string role)
		{
			Requires.NotNullOrEmpty(role, "role");

			Guid? scopeId;
			// Validation runs on the thread session's token; expiry or invalidity logs out and
			// rethrows, and a missing thread session throws InvalidOperationException.
			var token = GetSecurityToken(true, out scopeId);
			if (token != null)
			{
				return Execute(() => SecurityService.IsInRole(token.AsSerializable(), role));
			}
			return false;
		}

		public bool HasPermission(string etsName, int permission, int permissionValue)
		{
			Requires.NotNullOrEmpty(etsName, "etsName");

			Guid? scopeId;
			var token = GetSecurityToken(true, out scopeId);
			if (token != null)
			{
				// The global scope is sent as null, so the service treats it as no scope; for
				// example a thread session whose Id equals GlobalScopeId is checked without a
				// scope, any other session Id is passed as the scope.
				if (scopeId.Equals(SessionManager.GlobalScopeId)) scopeId = null;
				return Execute(() => SecurityService.HasPermission(token.AsSerializable(), etsName, permission, scopeId, permissionValue));
			}
			return false;
		}

		public int[] GetPermissionValues(string etsName, int permission)
		{
			Requires.NotNullOrEmpty(etsName, "etsName");

			Guid? scopeId;
			var token = GetSecurityToken(true, out scopeId);
			if (token != null)
			{
				if (scopeId.Equals(SessionManager.GlobalScopeId)) scopeId = null;
				return Execute(() => SecurityService.GetPermissionValues(token.AsSerializable(), etsName, permission, scopeId));
			}
			return null;
		}

		public int? GetPermissionValue(string etsName, int permission)
		{
			Guid? scopeId;
			Requires.NotNullOrEmpty(etsName, "etsName");

			var token = GetSecurityToken(true, out scopeId);
			if (token != null)
			{
				if (scopeId.Equals(SessionManager.GlobalScopeId)) scopeId = null;
				return Execute(() => SecurityService.GetPermissionValue(token.AsSerializable(), etsName, permission, scopeId));
			}
			return null;
		}

		public bool HasPermissionValueHigherThan(string etsName, int permission, int permissionValue)
		{
			Requires.NotNullOrEmpty(etsName, "etsName");

			Guid? scopeId;
			var token = GetSecurityToken(true, out scopeId);
			if (token != null)
			{
				if (scopeId.Equals(SessionManager.GlobalScopeId)) scopeId = null;
				return Execute(() => SecurityService.HasPermissionValueHigherThan(token.AsSerializable(), etsName,
																			  permission, permissionValue, scopeId));
			}
			return false;
		}

		public bool HasPermissionValueLowerThan(string etsName, int permission, int permissionValue)
		{
			Requires.NotNullOrEmpty(etsName, "etsName");

			Guid? scopeId;
			var token = GetSecurityToken(true, out scopeId);
			if (token != null)
			{
				if (scopeId.Equals(SessionManager.GlobalScopeId)) scopeId = null;
				return Execute(() => SecurityService.HasPermissionValueLowerThan(token.AsSerializable(), etsName, permission,
																			 permissionValue, scopeId));
			}
			return false;
		}

		public bool HasPermissionValueHigherThanOrEquals(string etsName, int permission, int permissionValue)
		{
			Requires.NotNullOrEmpty(etsName, "etsName");

			Guid? scopeId;
			var token = GetSecurityToken(true, out scopeId);
			if (token != null)
			{
				if (scopeId.Equals(SessionManager.GlobalScopeId)) scopeId = null;
				return Execute(() => SecurityService.HasPermissionValueHigherThanOrEquals(token.AsSerializable(), etsName,
																			              permission, permissionValue, scopeId));
			}
			return false;
		}

		public bool HasPermissionValueLowerThanOrEquals(string etsName, int permission, int permissionValue)
		{
			Requires.NotNullOrEmpty(etsName, "etsName");

			Guid? scopeId;
			var token = GetSecurityToken(true, out scopeId);
			if (token != null)
			{
				if (scopeId.Equals(SessionManager.GlobalScopeId)) scopeId = null;
				return Execute(() => SecurityService.HasPermissionValueLowerThanOrEquals(token.AsSerializable(), etsName, 
																			             permission, permissionValue, scopeId));
			}
			return false;
		}

		/// <summary>
		/// IsAuthenticated checks the login token while HasPermission checks the thread session's
		/// token, so both must pass; a faulted permission call returns false and ends as
		/// NotAuthorizedException.
		/// </summary>
		public void Demand(string etsName, int permission, int permissionValue)
		{
			Requires.NotNullOrEmpty(etsName, "etsName");

			if (!IsAuthenticated)
			{
				throw new NotAuthenticatedException();
			}

			if (!HasPermission(etsName, permission, permissionValue))
			{
				throw new NotAuthorizedException();
			}
		}

		#endregion

		#region Interface ITokenAccessor

		void ITokenAccessor.OnLoggedIn(System.IdentityModel.Tokens.SecurityToken token)
		{
			if (LoggedIn != null)
				LoggedIn(this, new SecurityEventArgs(token));
		}

		/// <summary>
		/// All handlers share one args object, so the last Cancel value left after every handler
		/// ran decides; with no subscribers logout always proceeds.
		/// </summary>
		bool ITokenAccessor.OnLoggingOut(System.IdentityModel.Tokens.SecurityToken token)
		{
			if (LoggingOut != null)
			{
				var cancelEventArgs = new SecurityCancelEventArgs(token);
				LoggingOut(this, cancelEventArgs);

				return !cancelEventArgs.Cancel;
			}

			return true;
		}

		void ITokenAccessor.OnLoggedOut(System.IdentityModel.Tokens.SecurityToken token)
		{
			if (LoggedOut != null)
				LoggedOut(this, new SecurityEventArgs(token));
		}

		void ITokenAccessor.OnTokenExpired(System.IdentityModel.Tokens.SecurityToken token)
		{
			if (TokenExpired != null)
				TokenExpired(this, new SecurityEventArgs(token));

			// Logs out with the LoggingOut event suppressed, so handlers cannot cancel a logout
			// forced by an expired token.
			LogoutUser(false);
		}

		void ITokenAccessor.OnTokenNotValid(System.IdentityModel.Tokens.SecurityToken token)
		{
			if (TokenNotValid != null)
				TokenNotValid(this, new SecurityEventArgs(token));

			LogoutUser(false);
		}

		void ITokenAccessor.OnTokenExpired()
		{
			// Uses the active session's token, not the thread session's one used by permission
			// checks.
			AsTokenAccessor.OnTokenExpired(SessionManager.ActiveSession.Token);
		}

		public ISecurityToken SecurityTokenAfterLogin
		{
			get
			{
				if (securityTokenAfterLogin != null)
				{
					try
					{
						Execute(() => SecurityService.ValidateToken(securityTokenAfterLogin.Value.AsSerializable()));
					}
					catch (TokenExpiredException)
					{
						AsTokenAccessor.OnTokenExpired(securityTokenAfterLogin.Value);
						// By the time the exception is rethrown the user has already been logged
						// out and the stored token cleared.
						throw;
					}
					catch (TokenNotValidException)
					{
						AsTokenAccessor.OnTokenNotValid(securityTokenAfterLogin.Value);
						throw;
					}
				}

				return securityTokenAfterLogin;
			}
		}

		void ITokenAccessor.RenewSecurityToken()
		{
			var session = SessionManager.ThreadSession;
			// Without a thread session nothing is renewed.
			if (session == null) return;
			var token = session.Token;
			
			ISecurityToken serializedToken = token.AsSerializable();
			
			serializedToken = Execute(() => SecurityService.RenewToken(serializedToken));
			// A null result, which includes a faulted call, leaves both the login token and the
			// session unchanged.
			if (serializedToken == null) return;
			securityTokenAfterLogin = serializedToken;
			token = serializedToken.Value;

			// The session keeps its Id and only receives the renewed token, so scope-based
			// permission checks keep working.
			SessionManager.RenewSession(session.Id, token);
		}

		#endregion

		#region Utilities

		/// <summary>
		/// Chooses in order: a remote provider for the endpoint URL, the locator instance
		/// registered under the service name, then the locator's default instance.
		/// </summary>
		private ISecurityService GetSecurityService()
		{
			if (!string.IsNullOrEmpty(SecurityServiceEndpointUrl))
			{
				return GetRemoteSecurityService(SecurityServiceEndpointUrl);
			}
			
			if (!string.IsNullOrEmpty(SecurityServiceName))
			{
				return ServiceLocator.GetInstance<ISecurityService>(SecurityServiceName);
			}

			return ServiceLocator.GetInstance<ISecurityService>();
		}

		private ISecurityService GetRemoteSecurityService(string securityServiceEndpointUrl)
		{
			var remoteSecurityProvConfig = new SecurityProviderConfiguration(string.Empty, securityServiceEndpointUrl);
			return new SecurityProvider(remoteSecurityProvConfig);
		}

		/// <summary>
		/// Services that are not SecurityProvider instances are kept as they are; a
		/// SecurityProvider whose contract is not an ICommunicationObject is rebuilt on every read.
		/// </summary>
		private void CheckSecurityServiceState(ref ISecurityService service)
		{
			if (service == null)
			{
				service = GetSecurityService();
			}
			else
			{
				var proxy = service as SecurityProvider;
				if (proxy != null)
				{
					var channel = proxy.ServiceContract as ICommunicationObject;
					if (channel != null)
						switch (channel.State)
						{
							case CommunicationState.Closing:
							case CommunicationState.Closed:
							case CommunicationState.Faulted:
								service = GetSecurityService();
								break;
						}
					else
					{
						service = GetSecurityService();
					}
				}
			}
		}

		private System.IdentityModel.Tokens.SecurityToken GetSecurityToken(bool validateToken, out Guid? scopeId)
		{
			var session = SessionManager.ThreadSession;
			if (session == null)
			{
				throw new InvalidOperationException(Messages.SessionNotSpecified);
			}

			// The out scope is set before validation, so it is assigned even when validation
			// throws.
			scopeId = session.Id;

			var token = session.Token;

			// The SecurityToken accessor passes false to read the token without a service round
			// trip.
			if (validateToken)
			{
				try
				{
					Execute(() => SecurityService.ValidateToken(token.AsSerializable()));
				}
				catch (TokenExpiredException)
				{
					AsTokenAccessor.OnTokenExpired(token);
					throw;
				}
				catch (TokenNotValidException)
				{
					AsTokenAccessor.OnTokenNotValid(token);
					throw;
				}
			}

			return token;
		}

		private void LogoutUser(bool invokeLoggingOutEvent)
		{
			// Nothing is logged in, so no session is deleted and no events are raised.
			if (securityTokenAfterLogin == null)
			{
				return;
			}

			var tokenToLogout = securityTokenAfterLogin.Value;

			if (invokeLoggingOutEvent && !AsTokenAccessor.OnLoggingOut(tokenToLogout))
			{
				return;
			}

			// Falls back to the global-scope session that Authenticate created when the current
			// thread has no session of its own.
			var session = SessionManager.ThreadSession ?? SessionManager[SessionManager.GlobalScopeId];
			if (session != null)
			{
				this.SessionManager.DeleteSession(session.Id);
			}

			// Cleared after the session is deleted and before LoggedOut, so handlers already see
			// the user as logged out.
			this.securityTokenAfterLogin = null;
			this.MinInactivityPeriod = 0;
			AsTokenAccessor.OnLoggedOut(tokenToLogout);
		}

		/// <summary>
		/// The debugger steps over this wrapper instead of into it.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private T Execute<T>(Func<T> callService)
		{
			// On a caught failure the caller receives default(T): false, null or 0, so callers
			// cannot tell a failure from a negative answer unless they handle ServiceException.
			var result = default(T);
			var faulted = false;

			try
			{
				result = callService();
			}
			catch (CommunicationException)
			{
				faulted = true;
			}
			catch (TimeoutException)
			{
				faulted = true;
			}
			// Exceptions of any other type are not caught and propagate unchanged to the caller.
			if (faulted)
			{
				RaiseServiceException();
			}
			return result;
		}

		[System.Diagnostics.DebuggerStepThrough]
		private void Execute(Action callService)
		{
			var faulted = false;
			try
			{
				callService();
			}
			catch (CommunicationException)
			{
				faulted = true;
			}
			catch (TimeoutException)
			{
				faulted = true;
			}
			if (faulted)
			{
				RaiseServiceException();
			}
		}

		private void RaiseServiceException()
		{
			// With no subscribers the failure goes unreported.
			if (ServiceException != null)
			{
				ServiceException(this, EventArgs.Empty);
			}
		}
		
		#endregion
	}
}
