namespace ALVATRO.Framework.Security.Providers
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using CommonServiceLocator;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Security;
    using ALVATRO.ToolPattern.Security.Entities;
    using ALVATRO.ToolPattern.Security.Exceptions;
    using ALVATRO.ToolPattern.ServiceManagement.Clients;

    /// <summary>
    /// Client proxy to the security service.
    /// </summary>
    public class SecurityProvider : ServiceProxy<ISecurityService>, ISecurityProvider, ISecurityService
    {
        /// <summary>
        /// Gets the service locator.
        /// </summary>
        /// <value>The service locator.</value>
        private IServiceLocator ServiceLocator
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the SecurityProvider class.
        /// </summary>
        /// <param name="serviceLocator">
        /// Used to create the configuration.
        /// </param>
        public SecurityProvider(IServiceLocator serviceLocator)
        {
            // ServiceLocator is set only by this constructor, and Configure(string) needs it. No
            // channel is configured or opened until Configure is called.
            Requires.NotNull(serviceLocator, "serviceLocator");
            this.ServiceLocator = serviceLocator;
        }

        /// <summary>
        /// Initializes a new instance of the SecurityProvider class.
        /// </summary>
        /// <param name="configuration">
        /// The configuration used for the channel.
        /// </param>
        public SecurityProvider(SecurityProviderConfiguration configuration)
        {
            Requires.NotNull(configuration, "configuration");
            // The channel is opened during construction, so a communication failure surfaces from
            // the constructor as SecurityCommunicationException.
            this.Configure(configuration);
        }

        /// <summary>
        /// Defines additional constructor-overload for assigning a service directly.
        /// </summary>
        /// <param name="service">
        /// The service to use.
        /// </param>
        public SecurityProvider(ISecurityService service)
        {
            Requires.NotNull(service, "service");
            // The given service is used as is. No endpoint, binding or address is set and nothing
            // is opened here.
            this.ServiceContract = service;
        }

        /// <summary>
        /// Configures the authorization provider with the given component identification string.
        /// </summary>
        /// <param name="configurationName">
        /// The configuration identifier.
        /// </param>
        public void Configure(string configurationName)
        {
            Requires.NotNullOrEmpty(configurationName, "configurationName");
            // The configuration is resolved by name from the locator. A name that is not
            // registered fails inside the locator, before any channel work.
            var configuration = this.ServiceLocator.GetInstance<SecurityProviderConfiguration>(configurationName);
            this.Configure(configuration);
        }
      
        /// <summary>
        /// Configures the authorization provider with the given SecurityProviderConfiguration instance.
        /// </summary>
        /// <param name="configuration">
        /// The SecurityProviderConfiguration instance for the security provider.
        /// </param>
        public void Configure(SecurityProviderConfiguration configuration)
        {
            try
            {
                // A non-empty EndpointUrl takes precedence. Only when it is empty is the endpoint
                // chosen by EndpointName, and no binding is set in that case.
                if (string.IsNullOrEmpty(configuration.EndpointUrl))
                {
                    this.EndpointName = configuration.EndpointName;
                }
                else
                {
                    var url = configuration.EndpointUrl;
                    // A malformed URL throws UriFormatException here. It is not a
                    // CommunicationException, so it reaches the caller unwrapped.
                    var uri = new Uri(url);
                    this.Binding = SecurityProvider.GetBinding(uri.Scheme);
                    this.Address = url;
                }

                // Binding and Address must be assigned before Open. Opening with the old values
                // would connect to the wrong endpoint.
                this.Open();
            }
            catch (CommunicationException cex)
            {
                // Only CommunicationException is wrapped. TimeoutException does not derive from it
                // and passes through unchanged, in this method and in every service call below.
                throw new SecurityCommunicationException(cex);
            }
        }   

        /// <summary>
        /// Gets the binding corresponding to the url scheme.
        /// </summary>
        /// <param name="scheme">
        /// The scheme of the target url.
        /// </param>
        /// <returns>
        /// The binding enabling to call the service.
        /// </returns>
        public static Binding GetBinding(string scheme)
        {
            Requires.NotNullOrEmpty(scheme, "scheme");
            
            // The match is case-sensitive. Uri.Scheme is always lower case, so Configure is
            // unaffected, but direct callers must pass "http" rather than "HTTP".
            switch (scheme)
            {
                case "http":
                    // ManualAddressing leaves message addressing to the application instead of the
                    // transport stamping the channel address on each message. This binding has no
                    // security element, so it carries plain HTTP only.
                    return new CustomBinding(new BindingElement[]{
                    new TextMessageEncodingBindingElement(),
                    new HttpTransportBindingElement {
                     ManualAddressing = true
                    } } 
                    );

                case "https":
                    // Same as http, carried over a transport secured with TLS.
                    return new CustomBinding(new BindingElement[]{
                    new TextMessageEncodingBindingElement(),
                    new HttpsTransportBindingElement {
                     ManualAddressing = true
                    } }
                    );

                case "net.tcp":
                    // NetTcpBinding keeps its defaults here, including its default transport
                    // security.
                    return new NetTcpBinding();
                case "net.pipe":
                    // The binary encoding over named pipes serves only endpoints on the same
                    // machine. ManualAddressing is set as for http.
                    return new CustomBinding(new BindingElement[] {
                            new BinaryMessageEncodingBindingElement(),
                            new NamedPipeTransportBindingElement {
                                ManualAddressing = true
                            } 
                        }
                    );
                    
            }

            // Any other scheme yields null rather than an exception. Callers
            // must check the result before using it.
            return null;
        }

        /// <summary>
        /// Authenticates using the specified <see cref="IAuthenticationCredentials"/>.
        /// </summary>
        /// <param name="authenticationCredentials">
        /// The user credentials.
        /// </param>
        /// <param name="minInactivityPeriod">
        /// Minimum inactivity period before the given security token can be renewed.
        /// The input value will be casted to the next allowed value of the provider configuration. The output value will be the minimum inactivity period of the token.
        /// </param>
        /// <returns>
        /// The <see cref="ISecurityToken"/> retrieved after user has been authenticated.
        /// </returns>
        public ISecurityToken Authenticate(IAuthenticationCredentials authenticationCredentials, out int minInactivityPeriod)
        {
            Requires.NotNull(authenticationCredentials, "authenticationCredentials");
            try
            {
                // minInactivityPeriod is filled in by the service and may differ from the value
                // requested. When an exception is thrown, the caller never sees the out value.
                return this.ServiceContract.Authenticate(authenticationCredentials, out minInactivityPeriod);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }          
        }

        /// <summary>
        /// Authenticates using the specified <see cref="IAuthenticationCredentials"/> . Define the minimum inactivity period to 0.
        /// </summary>
        /// <param name="authenticationCredentials">
        /// The user credentials.
        /// </param>
        /// <returns>
        /// The <see cref="ISecurityToken"/> retrieved after user has been authenticated.
        /// </returns>
        public ISecurityToken Authenticate(IAuthenticationCredentials authenticationCredentials)
        {
            Requires.NotNull(authenticationCredentials, "authenticationCredentials");
            try
            {
                // This overload sends no inactivity period. The summary states it means a minimum
                // of 0.
                return this.ServiceContract.Authenticate(authenticationCredentials);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
       
        /// <summary>
        /// Determines whether the specified <see cref="IAuthenticationCredentials"/> is valid.
        /// </summary>
        /// <param name="authenticationCredentials">
        /// The user credentials.
        /// </param>
        /// <returns>
        /// One of <see cref="Boolean"/> values.
        /// </returns>
        public bool Validate(IAuthenticationCredentials authenticationCredentials)
        {
            Requires.NotNull(authenticationCredentials, "authenticationCredentials");
            try
            {
                return this.ServiceContract.Validate(authenticationCredentials);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
     
        /// <summary>
        /// Authenticates using the specified <see cref="ISecurityToken"/>.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <returns>
        /// True if the token is valid, elsewhere false.
        /// </returns>
        public bool Authenticate(ISecurityToken token)
        {
            Requires.NotNull(token, "token");
            try
            {
                // This overload returns only whether the token is valid. It yields no new token;
                // use RenewToken for that.
                return this.ServiceContract.Authenticate(token);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
  
        /// <summary>
        /// Renews token.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <returns>
        /// The <see cref="ISecurityToken"/> renewed.
        /// </returns>
        public ISecurityToken RenewToken(ISecurityToken token)
        {
            Requires.NotNull(token, "token");
            try
            {
                // Callers should continue with the returned token rather than the one passed in.
                return this.ServiceContract.RenewToken(token);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
    
        /// <summary>
        /// Gets information about a datasource user.
        /// </summary>
        /// <param name="username">
        /// The username for which to retrieve details.
        /// </param>
        /// <returns>
        /// The <see cref="IUserEntity"/>.
        /// </returns>
        public IUserEntity GetUserDetails(string username)
        {
            // Only null is rejected here. An empty username is passed on to the service, unlike
            // etsName and roleName, which are checked with NotNullOrEmpty.
            Requires.NotNull(username, "username");
            try
            {
                return this.ServiceContract.GetUserDetails(username);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
   
        /// <summary>
        /// Checks if the token information contains a specific permission.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <param name="etsName">
        /// The ETS name.
        /// </param>
        /// <param name="permission">
        /// The permission ID.
        /// </param>
        /// <param name="scopeId">
        /// The permission scope.
        /// </param>
        /// <param name="permissionValue">
        /// The permission value.
        /// </param>
        /// <returns>
        /// The permission.
        /// </returns>
        public bool HasPermission(ISecurityToken token, string etsName, int permission, Guid? scopeId, int permissionValue)
        {
            Requires.NotNull(token, "token");
            // An empty ETS name is rejected locally before any call is made. The same check guards
            // every permission query below.
            Requires.NotNullOrEmpty(etsName, "etsName");
            try
            {
                // A null scopeId is passed through as is; its meaning is decided by the service.
                // In this overload permissionValue comes after scopeId, while the comparison
                // methods take it before.
                return this.ServiceContract
                   .HasPermission(token, etsName, permission, scopeId, permissionValue);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
      
        /// <summary>
        /// Gets access rights of a logged in user to access functions of a specified Business function.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <param name="etsName">
        /// The ETS object type.
        /// </param>
        /// <param name="permission">
        /// The permission ID.
        /// </param>
        /// <param name="scopeId">
        /// The permission scope.
        /// </param>
        /// <returns>
        /// The collection of permission values.
        /// </returns>
        public int[] GetPermissionValues(ISecurityToken token, string etsName, int permission, Guid? scopeId)
        {
            Requires.NotNull(token, "token");
            Requires.NotNullOrEmpty(etsName, "etsName");
            try
            {
                return this.ServiceContract
                    .GetPermissionValues(token, etsName, permission, scopeId);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }

        /// <summary>
        /// Gets access rights of a logged in user to access functions of a specified Business function.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <param name="etsName">
        /// The ETS object type.
        /// </param>
        /// <param name="permission">
        /// The permission ID.
        /// </param>
        /// <param name="scopeId">
        /// The permission scope.
        /// </param>
        /// <returns>
        /// The permission value.
        /// </returns>
        public int? GetPermissionValue(ISecurityToken token, string etsName, int permission, Guid? scopeId)
        {
            Requires.NotNull(token, "token");
            Requires.NotNullOrEmpty(etsName, "etsName");
            try
            {
                // The nullable result is returned unchanged, so null from the service reaches the
                // caller as null, not as 0.
                return this.ServiceContract
                    .GetPermissionValue(token, etsName, permission, scopeId);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
        
        /// <summary>
        /// Gets access rights of a logged in user to access functions of a specified Business function && check whether the function has specified access rights.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <param name="etsName">
        /// The ETS name.
        /// </param>
        /// <param name="permission">
        /// The permission ID.
        /// </param>
        /// <param name="permissionValue">
        /// The permission value for criteria (higher than) check.
        /// </param>
        /// <param name="scopeId">
        /// The permission scope.
        /// </param>
        /// <returns>
        /// The value indicating whether the permission value is higher than the given criteria.
        /// </returns>        
        public bool HasPermissionValueHigherThan(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId)
        {
            Requires.NotNull(token, "token");
            Requires.NotNullOrEmpty(etsName, "etsName");
            try
            {
                // The comparison is strict: equal values do not pass.
                // HasPermissionValueHigherThanOrEquals is the inclusive form.
                return this.ServiceContract
                    .HasPermissionValueHigherThan(token, etsName, permission, permissionValue, scopeId);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }

        /// <summary>
        /// Gets access rights of a logged in user to access functions of a specified Business function && check whether the function has specified access rights.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <param name="etsName">
        /// The ETS name.
        /// </param>
        /// <param name="permission">
        /// The permission ID.
        /// </param>
        /// <param name="permissionValue">
        /// The permission value for criteria (lower than) check.
        /// </param>
        /// <param name="scopeId">
        /// The permission scope.
        /// </param>
        /// <returns>
        /// The value indicating whether the permission value is lower than the given criteria.
        /// </returns> 
        public bool HasPermissionValueLowerThan(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId)
        {
            Requires.NotNull(token, "token");
            Requires.NotNullOrEmpty(etsName, "etsName");
            try
            {
                // The comparison is strict: equal values do not pass.
                // HasPermissionValueLowerThanOrEquals is the inclusive form.
                return this.ServiceContract
                    .HasPermissionValueLowerThan(token, etsName, permission, permissionValue, scopeId);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }

        /// <summary>
        /// Gets access rights of a logged in user to access functions of a specified Business function && check whether the function has specified access rights.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <param name="etsName">
        /// The ETS name.
        /// </param>
        /// <param name="permission">
        /// The permission ID.
        /// </param>
        /// <param name="permissionValue">
        /// The permission value for criteria (higher than or equals) check.
        /// </param>
        /// <param name="scopeId">
        /// The permission scope.
        /// </param>
        /// <returns>
        /// The value indicating whether the permission value is higher than or equals to the given criteria.
        /// </returns> 
        public bool HasPermissionValueHigherThanOrEquals(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId)
        {
            Requires.NotNull(token, "token");
            Requires.NotNullOrEmpty(etsName, "etsName");
            try
            {
                return this.ServiceContract
                    .HasPermissionValueHigherThanOrEquals(token, etsName, permission, permissionValue, scopeId);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }

        /// <summary>
        /// Gets access rights of a logged in user to access functions of a specified Business function && check whether the function has specified access rights.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <param name="etsName">
        /// The ETS name.
        /// </param>
        /// <param name="permission">
        /// The permission ID.
        /// </param>
        /// <param name="permissionValue">
        /// The permission value for criteria (lower than or equals) check.
        /// </param>
        /// <param name="scopeId">
        /// The permission scope.
        /// </param>
        /// <returns>
        /// The value indicating whether the permission value is lower than or equals to the given criteria.
        /// </returns>
        public bool HasPermissionValueLowerThanOrEquals(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId)
        {
            Requires.NotNull(token, "token");
            Requires.NotNullOrEmpty(etsName, "etsName");
            try
            {
                return this.ServiceContract
                    .HasPermissionValueLowerThanOrEquals(token, etsName, permission, permissionValue, scopeId);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }

        /// <summary>
        /// Check whether the logged in users groups has a given role.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <param name="roleName">
        /// The role name.
        /// </param>
        /// <returns>
        /// The value indicating whether the logged in user groups has the given role.
        /// </returns>
        public bool IsInRole(ISecurityToken token, string roleName)
        {
            Requires.NotNull(token, "token");
            // An empty role name is rejected locally. Role resolution against the user's groups
            // happens in the service.
            Requires.NotNullOrEmpty(roleName, "roleName");
            try
            {
                return this.ServiceContract
                    .IsInRole(token, roleName);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
     
        /// <summary>
        /// Retrieves user name from a SecurityToken.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <returns>
        /// The user name.
        /// </returns>
        public string GetUserName(ISecurityToken token)
        {
            Requires.NotNull(token, "token");
            try
            {
                return this.ServiceContract
                    .GetUserName(token);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
   
        /// <summary>
        /// Retrieves the isAuthenticated accessor from the security token.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        /// <returns>
        /// The value indicating whether the user is authenticated.
        /// </returns>
        public bool IsAuthenticated(ISecurityToken token)
        {
            Requires.NotNull(token, "token");
            try
            {
                // The answer comes from the service, not from reading the token locally, so each
                // call is a round trip.
                return this.ServiceContract.IsAuthenticated(token);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
     
        /// <summary>
        /// Validates the token.
        /// </summary>
        /// <param name="token">
        /// The security token.
        /// </param>
        public void ValidateToken(ISecurityToken token)
        {
            Requires.NotNull(token, "token");
            try
            {
                // Nothing is returned, so a rejected token can reach the caller only as an
                // exception. Communication failures are wrapped as in the other calls.
                this.ServiceContract.ValidateToken(token);
            }
            catch (CommunicationException cex)
            {
                throw new SecurityCommunicationException(cex);
            }
        }
    }
}
