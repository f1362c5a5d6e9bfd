#region

using System;
using ALVATRO.ToolPattern.Security.Entities;

#endregion

namespace ALVATRO.Framework.Security.Providers
{
    /// <summary>
    /// Interface to provide authorization information
    /// </summary>
    public interface IAuthorizationProvider
    {
        /// <summary>
        /// Gets the name of the application
        /// </summary>
        /// <value>The name of the application.</value>
        string ApplicationName { get; }

        /// <summary>
        /// Gets the roles for a user.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns></returns>
        IUserRoleEntity[] GetRolesForUser(string userName);

        /// <summary>
        /// Gets the role validity by role id.
        /// </summary>
        /// <param name="roleId">The role id.</param>
        /// <returns></returns>
        IRoleValidityEntity[] GetRoleValidityByRoleId(Guid roleId);
        /// <summary>
        /// Gets a role validity day from its role validity identifier
        /// </summary>
        /// <param name="roleValidityId">Role validity identifier</param>
        /// <returns>A role validity day</returns>
        IRoleValidityDayEntity[] GetRoleValidityDayByRoleValidityId(
            Guid roleValidityId);

        /// <summary>
        /// Gets the ets for permission.
        /// </summary>
        /// <param name="permissionId">The permission id.</param>
        /// <returns></returns>
        IEtsEntity[] GetEtsForPermission(Guid permissionId);

        /// <summary>
        /// Gets the permission associated to role.
        /// </summary>
        /// <param name="roleId">The role id.</param>
        /// <param name="scopeId">The scopeId</param>
        /// <returns></returns>
        IRolePermissionEntity[] GetPermissionAssociatedToRole(Guid roleId, Guid? scopeId);
    }
}
