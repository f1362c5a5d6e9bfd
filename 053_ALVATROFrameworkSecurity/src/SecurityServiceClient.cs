/*
 * Implements ISecurityService by forwarding each call, unchanged, to the base LocalServiceClient's
 * Service. Every forwarded call is passed to ServiceRetry.Execute as a lambda, so any handling
 * applied there wraps every operation alike. The class adds no caching or checks of its own.
 * Results and exceptions from Execute reach the caller as they are.
 */
namespace ALVATRO.Framework.Security
{
    using System;

    using ToolPattern.ServiceManagement.Clients;
    using ToolPattern.Security;
    using ToolPattern.Security.Entities;
    using ToolPattern.ServiceModel;

    public class SecurityServiceClient : LocalServiceClient<ISecurityService>, ISecurityService
    {
        #region ISecurityService Members

        public ISecurityToken Authenticate(IAuthenticationCredentials authenticationCredentials, out int minInactivityPeriod)
        {
            // C# forbids using an out parameter inside a lambda, so a captured local receives the
            // value. It is copied to the out parameter only after Execute returns, which means a
            // throw leaves the method without assigning it.
            int minimumInactivityPeriod = 0;
            var result = ServiceRetry.Execute(() => this.Service.Authenticate(authenticationCredentials, out minimumInactivityPeriod));
            minInactivityPeriod = minimumInactivityPeriod;
            return result;
        }

        public ISecurityToken Authenticate(IAuthenticationCredentials authenticationCredentials)
        {
            // This overload gives no inactivity period back to the caller.
            return ServiceRetry.Execute(() => this.Service.Authenticate(authenticationCredentials));
        }

        public bool Validate(IAuthenticationCredentials authenticationCredentials)
        {
            return ServiceRetry.Execute(() => this.Service.Validate(authenticationCredentials));
        }

        /// <summary>
        /// Despite sharing the Authenticate name, this overload checks an existing token and
        /// returns a bool, not a new token.
        /// </summary>
        public bool Authenticate(ISecurityToken token)
        {
            return ServiceRetry.Execute(() => this.Service.Authenticate(token));
        }

        public ISecurityToken RenewToken(ISecurityToken token)
        {
            // The token returned here is whatever the service issues for the renewal.
            return ServiceRetry.Execute(() => this.Service.RenewToken(token));
        }
        public IUserEntity GetUserDetails(string username)
        {
            return ServiceRetry.Execute(() => this.Service.GetUserDetails(username));
        }

        /// <summary>
        /// Here scopeId comes before permissionValue, while the HasPermissionValue comparison
        /// methods take permissionValue before scopeId. Each method forwards its arguments in its
        /// own order.
        /// </summary>
        public bool HasPermission(ISecurityToken token, string etsName, int permission, Guid? scopeId, int permissionValue)
        {
            return ServiceRetry.Execute(() => this.Service.HasPermission(token, etsName, permission, scopeId, permissionValue));
        }

        public bool IsInRole(ISecurityToken token, string roleName)
        {
            return ServiceRetry.Execute(() => this.Service.IsInRole(token, roleName));
        }

        public string GetUserName(ISecurityToken token)
        {
            return ServiceRetry.Execute(() => this.Service.GetUserName(token));
        }

        public bool IsAuthenticated(ISecurityToken token)
        {
            return ServiceRetry.Execute(() => this.Service.IsAuthenticated(token));
        }

        public void ValidateToken(ISecurityToken token)
        {
            // Void operations go through Execute's delegate form with no result.
            ServiceRetry.Execute(() => this.Service.ValidateToken(token));
        }

        /// <summary>
        /// This returns every matching value as an array. GetPermissionValue returns a single
        /// nullable value instead, so a missing value can come back as null.
        /// </summary>
        public int[] GetPermissionValues(ISecurityToken token, string etsName, int permission, Guid? scopeId)
        {
            return ServiceRetry.Execute(() => this.Service.GetPermissionValues(token, etsName, permission, scopeId));
        }

        public int? GetPermissionValue(ISecurityToken token, string etsName, int permission, Guid? scopeId)
        {
            return ServiceRetry.Execute(() => this.Service.GetPermissionValue(token, etsName, permission, scopeId));
        }

        public bool HasPermissionValueHigherThan(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId)
        {
            // The threshold comparison is done by the service; this method only forwards
            // permissionValue and scopeId in its own order.
            return ServiceRetry.Execute(() => this.Service.HasPermissionValueHigherThan(token, etsName, permission, permissionValue, scopeId));
        }

        public bool HasPermissionValueLowerThan(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId)
        {
            return ServiceRetry.Execute(() => this.Service.HasPermissionValueLowerThan(token, etsName, permission, permissionValue, scopeId));
        }

        public bool HasPermissionValueHigherThanOrEquals(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId)
        {
            return ServiceRetry.Execute(() => this.Service.HasPermissionValueHigherThanOrEquals(token, etsName, permission, permissionValue, scopeId));
        }

        public bool HasPermissionValueLowerThanOrEquals(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId)
        {
            return ServiceRetry.Execute(() => this.Service.HasPermissionValueLowerThanOrEquals(token, etsName, permission, permissionValue, scopeId));
        }

        #endregion

    }
}
