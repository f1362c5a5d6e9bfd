/*
 * Declares the client-side security entry point: it logs in by credentials, optionally with a
 * configuration name, or by a token in contract form. It raises events across the login, logout
 * and token lifecycle, and it answers role and permission queries that are keyed by the name of a
 * secured element.
 */
namespace ALVATRO.Framework.Security
{
    using System;
    using ToolPattern.Security;
    using ToolPattern.Security.Entities;

    /// <summary>
    /// The contract of this part's SecurityManager: login through the security service by
    /// credentials or token, the sessions it keeps, and the permission queries on the thread's
    /// session. (The workbench's ALVATRO.ToolPattern.Security.ISecurityManager is another, later
    /// contract.)
    /// </summary>
    public interface ISecurityManager
    {
        ISecuritySessionManager SessionManager { get; }

        bool IsAuthenticated { get; }

        string UserName { get; }

        int MinInactivityPeriod { get; }

        event EventHandler<SecurityEventArgs> LoggedIn;

        /// <summary>
        /// Its arguments derive from CancelEventArgs, so a handler can set Cancel to veto the
        /// logout whose token the arguments carry.
        /// </summary>
        event EventHandler<SecurityCancelEventArgs> LoggingOut;

        event EventHandler<SecurityEventArgs> LoggedOut;

        event EventHandler<SecurityEventArgs> TokenExpired;

        event EventHandler<SecurityEventArgs> TokenNotValid;

        event EventHandler<EventArgs> ServiceException;

        bool Authenticate(IAuthenticationCredentials authenticationCredentials, string configurationName);

        bool Authenticate(IAuthenticationCredentials authenticationCredentials);

        bool Validate(IAuthenticationCredentials authenticationCredentials);

        /// <summary>
        /// Takes the token in its ISecurityToken contract form; the AsSerializable extension builds
        /// that form from a SecurityToken.
        /// </summary>
        bool Authenticate(ISecurityToken token);

        IUserEntity GetUserDetails(string username);

        void LogoutUser();

        bool IsInRole(string role);

        /// <summary>
        /// Like Demand and the comparison queries, this takes an element name, a permission id and
        /// a value, the same three fields that EtsPermissionEntity holds.
        /// </summary>
        bool HasPermission(string etsName, int permission, int permissionValue);

        int[] GetPermissionValues(string etsName, int permission);

        int? GetPermissionValue(string etsName, int permission);

        bool HasPermissionValueHigherThan(string etsName, int permission, int permissionValue);

        bool HasPermissionValueLowerThan(string etsName, int permission, int permissionValue);

        bool HasPermissionValueHigherThanOrEquals(string etsName, int permission, int permissionValue);

        bool HasPermissionValueLowerThanOrEquals(string etsName, int permission, int permissionValue);

        void Demand(string etsName, int permission, int permissionValue);
    }
}
