#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ALVATRO.Framework.Security.Administration.DTO;
using ALVATRO.ToolPattern.ServiceManagement.Clients;
using ALVATRO.ToolPattern.ServiceModel;

#endregion

namespace ALVATRO.Framework.Security.Administration
{
  /// <summary>
  /// Client access to the <see cref="SecurityAdministrationService"/> service.
  /// </summary>
  public class SecurityAdministrationServiceClient : LocalServiceClient<ISecurityAdministrationService>
    , ISecurityAdministrationService
  {
    #region Service methods implementation

    #region User management

    /// <summary>
    /// Retreive all user account.
    /// </summary>
    /// <returns>Collection of found user account.</returns>
    public UserAccountDTO[] GetAllUserAccount()
    {
        // Every member here wraps its whole service call in an anonymous method passed to
        // ServiceRetry.Execute. Any repeated attempt therefore runs the complete call again with
        // the same arguments. Work that must happen only once belongs outside the delegate.
        return ServiceRetry.Execute(delegate { return Service.GetAllUserAccount(); });
    }
    
    /// <summary>
    /// Get all user who are in a given scope
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    public UserAccountDTO[] GetAllUsersInScope(Guid? scopeId)
    {
        // Service is read inside the delegate, not before it. The property is evaluated each time
        // the delegate runs, so every attempt asks the base client for its current proxy. A null
        // scopeId is forwarded unchanged; this method adds no null check and no default.
        return ServiceRetry.Execute(delegate { return Service.GetAllUsersInScope(scopeId); });
    }

    /// <summary>
    /// Get all user who are in a scope and associated with a given role
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    /// <param name="roleId">The role id.</param>
    public UserAccountDTO[] GetAllUsersAssociatedToRoleAndScope(Guid? scopeId, Guid roleId)
    {
        // Scope comes first here, role second: the reverse of
        // GetUserAccountsAssociatedToRoleAndScope. A plain Guid converts silently to Guid?, so if
        // the scope id is held in a Guid, swapping the two arguments still compiles. Check the
        // order at each call site.
        return ServiceRetry.Execute(delegate { return Service.GetAllUsersAssociatedToRoleAndScope(scopeId, roleId); });
    }
    
    /// <summary>
    /// Retreive all user account.
    /// </summary>
    /// <param name="ignoreDeleted">true to ignore deleted account</param>
    /// <returns>Collection of found user account.</returns>
    public UserAccountDTO[] GetAllUserAccounts(bool ignoreDeleted)
    {
        // The anonymous method captures ignoreDeleted as a variable. Nothing in this method
        // assigns it, so every attempt sends the value the caller passed.
        return ServiceRetry.Execute(delegate { return Service.GetAllUserAccounts(ignoreDeleted); });
    }

    /// <summary>
    /// Gets the role validity details.
    /// </summary>
    /// <param name="roleCollection">The roles.</param>
    public RoleDTO[] GetRoleValidityDetails(RoleDTO[] roleCollection)
    {
        return ServiceRetry.Execute(delegate { return Service.GetRoleValidityDetails(roleCollection); });
    }

    /// <summary>
    /// Retreive user account by user account id.
    /// </summary>
    /// <param name="userId">Unique user account identifier.</param>
    /// <returns>Found user account.</returns>
    public UserAccountDTO GetUserAccountById(Guid userId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetUserAccountById(userId); });
    }

    /// <summary>
    /// Retreive user account by user account name.
    /// </summary>
    /// <param name="userName">User account name.</param>
    /// <returns>Found user account.</returns>
    public UserAccountDTO GetUserAccountByUserName(string userName)
    {
        return ServiceRetry.Execute(delegate { return Service.GetUserAccountByUserName(userName); });
    }

    /// <summary>
    /// Retrive all user account tha correspond to the given scope id.
    /// </summary>
    /// <param name="scopeId">Scope id to find.</param>
    /// <returns>List of user accounts.</returns>
    public UserAccountDTO[] GetUserAccountsAssociatedToScope(Guid? scopeId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetUserAccountsAssociatedToScope(scopeId); });
    }

    /// <summary>
    /// Retrives all users associated to a Role and to a Scope
    /// </summary>
    /// <param name="roleId">Null value is not aceppted</param>
    /// <param name="scopeId">null value is aceppted to mean : For all scopes</param>
    public UserAccountDTO[] GetUserAccountsAssociatedToRoleAndScope(Guid roleId, Guid? scopeId) 
    {
        // Role first, scope second, the opposite of GetAllUsersAssociatedToRoleAndScope. The same
        // silent-swap risk applies when the scope id is a plain Guid.
        return ServiceRetry.Execute(delegate { return Service.GetUserAccountsAssociatedToRoleAndScope(roleId, scopeId); });
    }

    /// <summary>
    /// Update user account.
    /// </summary>
    /// <param name="userAccount">User account to create or update.</param>
    /// <returns>Id of user account.</returns>
    public Guid UpdateUserAccount(UserAccountDTO userAccount)
    {
        // The returned Guid is the only place the caller learns the id of a newly created account.
        // This method does not write it back into userAccount.
        return ServiceRetry.Execute(delegate { return Service.UpdateUserAccount(userAccount); });
    }
    
    #endregion

    #region Role Management 
    /// <summary>
    /// Gets the role by role name.
    /// </summary>
    /// <param name="roleName">Name of the role.</param>
    public RoleDTO GetRoleByRoleName(string roleName)
    {
        return ServiceRetry.Execute(delegate { return Service.GetRoleByRoleName(roleName); });
    }

    /// <summary>
    /// Gets all roles associted to a given ETS
    /// </summary>
    /// <param name="etsId">The ets id.</param>
    public RoleDTO[] GetRoleForEts(Guid etsId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetRoleForEts(etsId); });
    }

    /// <summary>
    /// Gets all roles.
    /// </summary>
    public RoleDTO[] GetAllRoles()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllRoles(); });
    }

    /// <summary>
    /// Removes the given role.
    /// </summary>
    /// <param name="roleId">The role id.</param>
    public void RemoveRole(Guid roleId)
    {
        // The anonymous method returns nothing, so overload resolution picks the form of
        // ServiceRetry.Execute that takes an action. No value comes back to the caller; a failure
        // can reach the caller only as an exception.
        ServiceRetry.Execute(delegate { Service.RemoveRole(roleId); });
    }

    /// <summary>
    /// Updates a role together with its validity and validity days.
    /// </summary>
    /// <param name="role">The role.</param>
    /// <param name="validity">The role validity.</param>
    /// <param name="validityDays">The role validity days.</param>
    /// <returns>Id of the role.</returns>
    public Guid UpdateRoleAndValidityDetails(RoleDTO role, RoleValidityDTO validity, RoleValidityDayDTO[] validityDays)
    {
        // The role, its validity and its validity days travel in a single request. validityDays is
        // forwarded as given, whether null, empty or holding duplicates.
        return ServiceRetry.Execute(delegate { return Service.UpdateRoleAndValidityDetails(role, validity, validityDays); });
    }

    /// <summary>
    /// Associates a role with the given ETS.
    /// </summary>
    /// <param name="roleId">The role id.</param>
    /// <param name="etsToAssociate">The ETS to associate.</param>
    public bool AssociateRoleAndETS(Guid roleId, EtsDTO[] etsToAssociate)
    {
        // The bool from the service is returned unchanged. This class gives false no meaning of
        // its own.
        return ServiceRetry.Execute(delegate { return Service.AssociateRoleAndETS(roleId, etsToAssociate); });
    }

    /// <summary>
    /// Disassociates a role from the given ETS.
    /// </summary>
    /// <param name="roleId">The role id.</param>
    /// <param name="etsToRemove">The ETS to remove.</param>
    public bool DisassociateRoleAndETS(Guid roleId, EtsDTO[] etsToRemove)
    {
        return ServiceRetry.Execute(delegate { return Service.DisassociateRoleAndETS(roleId, etsToRemove); });
    }

    /// <summary>
    /// Gets the permissions of an ETS associated to a role.
    /// </summary>
    /// <param name="roleId">The role id.</param>
    /// <param name="etsId">The ets id.</param>
    /// <param name="recurent">if true search permission with recurent option at true</param>
    public PermissionDTO[] GetEtsPermissionsAssociatedToRole(Guid roleId, Guid etsId, bool recurent)
    {
        // roleId precedes etsId. Both are Guid, so swapped arguments compile without any warning.
        return ServiceRetry.Execute(delegate { return Service.GetEtsPermissionsAssociatedToRole(roleId, etsId, recurent); });
    }
    #endregion
    
    #region Ets management

    /// <summary>
    /// Retrive all ETS.
    /// </summary>
    /// <returns>Collection of found tet ETS.</returns>
    public EtsDTO[] GetAllEts()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllEts(); });
    }

    /// <summary>
    /// Retrive all ETS in a given scope.
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    public EtsDTO[] GetAllEtsInScope(Guid? scopeId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllEtsInScope(scopeId); });
    }

    /// <summary>
    /// Retreive ETS by ETS id.
    /// </summary>
    /// <param name="id">Unique ETS identifier.</param>
    /// <returns>Found ETS.</returns>
    public EtsDTO GetEtsById(Guid id)
    {
        return ServiceRetry.Execute(delegate { return Service.GetEtsById(id); });
    }

    /// <summary>
    /// Retreive ETS list by parent ETS id.
    /// </summary>
    /// <param name="parentEtsId">ETS unique parent ETS identifier.</param>
    /// <returns>List of ETS.</returns>
    public EtsDTO[] GetEtsByParentId(Guid parentEtsId)
    {
        // parentEtsId is a non-nullable Guid. There is no null form here for asking about ETS
        // without a parent.
        return ServiceRetry.Execute(delegate { return Service.GetEtsByParentId(parentEtsId); });
    }

    /// <summary>
    /// Retrive an ETS by his name.
    /// </summary>
    /// <param name="name">Ets name.</param>
    /// <returns>Found ETS.</returns>
    public EtsDTO GetEtsByName(string name)
    {
        return ServiceRetry.Execute(delegate { return Service.GetEtsByName(name); });
    }

    /// <summary>
    /// Retrive all ETS that correspond to the given role id.
    /// </summary>
    /// <param name="roleId">The role id.</param>
    /// <returns>List of ETS.</returns>
    public EtsDTO[] GetEtsForRole(Guid roleId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetEtsForRole(roleId); });
    }

    /// <summary>
    /// Gets all the ets for a role
    /// </summary>
    /// <param name="roleId">The role id.</param>
    public EtsDTO[] GetAllEtsForRole(Guid roleId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllEtsForRole(roleId); });
    }
    /// <summary>
    /// Update ETS.
    /// </summary>
    /// <param name="ets">ETS to create or update.</param>
    /// <returns>Id of ETS.</returns>
    public Guid UpdateEts(EtsDTO ets)
    {
        return ServiceRetry.Execute(delegate { return Service.UpdateEts(ets); });
    }

    /// <summary>
    /// Removes the ets tree.
    /// </summary>
    /// <param name="etsId">Top level Ets id </param>
    public void RemoveEtsTree(Guid etsId)
    {
        ServiceRetry.Execute(delegate { Service.RemoveEtsTree(etsId); });
    }

    /// <summary>
    /// Unassigns the ets from all roles.
    /// </summary>
    /// <param name="etsId">The ets id.</param>
    public bool UnassignEtsFromAllRoles(Guid etsId)
    {
        return ServiceRetry.Execute(delegate { return Service.UnassignEtsFromAllRoles(etsId); });
    }

    /// <summary>
    /// Gets the ets list.
    /// </summary>
    /// <param name="etsIds">The ets ids.</param>
    public EtsDTO[] GetEtsList(Guid[] etsIds)
    {
        // etsIds is sent whole in one request, including null, empty or duplicate ids. This method
        // checks none of these.
        return ServiceRetry.Execute(delegate { return Service.GetEtsList(etsIds); });
    }

    /// <summary>
    /// Update the Ets collection.
    /// </summary>
    /// <param name="etsList">The ets list.</param>
    /// <param name="operationType">The operation type.</param>
    public void UpdateEtsList(EtsDTO[] etsList,int operationType)
    {
        // operationType is forwarded as a raw int. This class defines no values for it and checks
        // no range.
        ServiceRetry.Execute(delegate { Service.UpdateEtsList(etsList,operationType); });
    }
    #endregion
    
    #region Permission management

    /// <summary>
    /// Retrive all permissions.
    /// </summary>
    /// <returns>Collection of found permissions.</returns>
    public PermissionDTO[] GetAllPermissions()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllPermissions(); });
    }

    /// <summary>
    /// Retrive permission by permission id.
    /// </summary>
    /// <param name="id">Unique permission identifier.</param>
    /// <returns>Found permission.</returns>
    public PermissionDTO GetPermissionById(Guid id)
    {
        return ServiceRetry.Execute(delegate { return Service.GetPermissionById(id); });
    }

    /// <summary>
    /// Retrive permission by ETS id.
    /// </summary>
    /// <param name="etsId">ETS id.</param>
    /// <param name="recurent">if true search permission with recurent option at true</param>
    /// <returns>Found permission.</returns>
    public PermissionDTO[] GetPermissionByEtsId(Guid etsId, bool recurent)
    {
        // The flag is passed positionally. Callers using named arguments must spell it recurent
        // here, but recurrent in HasPermissionInScope.
        return ServiceRetry.Execute(delegate { return Service.GetPermissionByEtsId(etsId,recurent); });
    }

    /// <summary>
    /// Retrive all permission tha correspond to the given ETS and permission ids.
    /// </summary>
    /// <param name="etsId">ETS id.</param>
    /// <param name="permissionId">Permission id.</param>
    /// <returns>List of permissions.</returns>
    public PermissionDTO[] GetPermissionsByEtsIdAndPermissionId(Guid etsId, int permissionId)
    {
        // permissionId is an int here, while GetPermissionById takes a Guid id. A Guid permission
        // id cannot be passed to this method.
        return ServiceRetry.Execute(delegate { return Service.GetPermissionsByEtsIdAndPermissionId(etsId, permissionId); }); 
    }

    /// <summary>
    /// Update Permission.
    /// </summary>
    /// <param name="permission">Permission to create or update.</param>
    /// <returns>Id of Permission.</returns>
    public Guid UpdatePermission(PermissionDTO permission)
    {
        // As with the other Update methods, use the returned id. The permission argument is not
        // updated by this method.
        return ServiceRetry.Execute(delegate { return Service.UpdatePermission(permission); });
    }

    /// <summary>
    /// Remove the given permission.
    /// </summary>
    /// <param name="permissionId">The permission id.</param>
    public void RemovePermission(Guid permissionId)
    {
        ServiceRetry.Execute(delegate { Service.RemovePermission(permissionId); });
    }
    #endregion

    #region Scope management

    /// <summary>
    /// Retreive all Scopes.
    /// </summary>
    /// <returns>Array of scopes</returns>
    public ScopeDTO[] GetAllScopes()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllScopes(); });
    }

    /// <summary>
    /// Retreive all UserToRole association for a given User and for a given Scope
    /// </summary>
    /// <param name="userId">If null, the filter on that criteria is ignored</param>
    /// <param name="scopeId">If null, the filter on that criteria is ignored</param>
    public UserToRoleDTO[] GetUserToRoleAssociationsByUserIdAndScopeId(Guid? userId, Guid? scopeId)
    {
        // Both filters are nullable and forwarded as they are. This method adds no check for both
        // being null.
        return ServiceRetry.Execute(delegate { return Service.GetUserToRoleAssociationsByUserIdAndScopeId(userId, scopeId); });
    }

    /// <summary>
    /// Retreive all UserToRole association for a given Role and for a given Scope
    /// </summary>
    /// <param name="roleId">If null, the filter on that criteria is ignored</param>
    /// <param name="scopeId">If null, the filter on that criteria is ignored</param>
    public UserToRoleDTO[] GetUserToRoleAssociationsByRoleIdAndScopeId(Guid? roleId, Guid? scopeId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetUserToRoleAssociationsByRoleIdAndScopeId(roleId, scopeId); });
    }

    /// <summary>
    /// Retreive all UserToRole association for a given Scope
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    public UserToRoleDTO[] GetUserToRoleAssociationsByScopeId(Guid? scopeId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetUserToRoleAssociationsByScopeId(scopeId); });
    }

    /// <summary>
    /// Update a UserToRole association (add or update)
    /// </summary>
    /// <param name="association">The association.</param>
    /// <returns>the newly added association id (if any)</returns>
    public Guid UpdateUserToRoleAssociation(UserToRoleDTO association)
    {
        // The returned Guid is the only place a newly added association id reaches the client. The
        // association argument is not changed here.
        return ServiceRetry.Execute(delegate { return Service.UpdateUserToRoleAssociation(association); });
    }

    /// <summary>
    /// Associates users to a role.
    /// </summary>
    /// <param name="userToRoleCollection">The user to role associations.</param>
    public void AssociateUsersToRole(UserToRoleDTO[] userToRoleCollection)
    {
        // The whole collection goes to the service in one request. This method neither splits nor
        // filters it.
        ServiceRetry.Execute(delegate { Service.AssociateUsersToRole(userToRoleCollection); });
    }

    /// <summary>
    /// Associates roles to a user.
    /// </summary>
    /// <param name="userToRoleCollection">The user to role associations.</param>
    public void AssociateRolesToUser(UserToRoleDTO[] userToRoleCollection)
    {
        ServiceRetry.Execute(delegate { Service.AssociateRolesToUser(userToRoleCollection); });
    }

    /// <summary>
    /// Removes the given user to role associations.
    /// </summary>
    /// <param name="userToRoleCollection">The user to role associations.</param>
    public void RemoveUserToRoleAssociations(UserToRoleDTO[] userToRoleCollection)
    {
        ServiceRetry.Execute(delegate { Service.RemoveUserToRoleAssociations(userToRoleCollection); });
    }

    /// <summary>
    /// Removes the user to role association by user id.
    /// </summary>
    /// <param name="userId">The user id.</param>
    public void RemoveUserToRoleAssociationByUserId(Guid userId)
    {
        ServiceRetry.Execute(delegate { Service.RemoveUserToRoleAssociationByUserId(userId); });
    }

    /// <summary>
    /// Adds users to a scope.
    /// </summary>
    /// <param name="userIdCollection">The user ids.</param>
    /// <param name="scopeId">The scope id.</param>
    public void AddUsersToScope(Guid[] userIdCollection, Guid? scopeId)
    {
        // The user ids travel in one request with a nullable scopeId. This method does not reject
        // a null scopeId or an empty id array.
        ServiceRetry.Execute(delegate { Service.AddUsersToScope(userIdCollection, scopeId); });
    }

    /// <summary>
    /// Adds roles to a scope.
    /// </summary>
    /// <param name="roleIdCollection">The role ids.</param>
    /// <param name="scopeId">The scope id.</param>
    public void AddRolesToScope(Guid[] roleIdCollection, Guid? scopeId)
    {
        ServiceRetry.Execute(delegate { Service.AddRolesToScope(roleIdCollection, scopeId); });
    }

    /// <summary>
    /// Removes users from a scope.
    /// </summary>
    /// <param name="userIdCollection">The user ids.</param>
    /// <param name="scopeId">The scope id.</param>
    public void RemoveUsersFromScope(Guid[] userIdCollection, Guid? scopeId)
    {
        ServiceRetry.Execute(delegate { Service.RemoveUsersFromScope(userIdCollection, scopeId); });
    }

    /// <summary>
    /// Removes roles from a scope.
    /// </summary>
    /// <param name="roleIdCollection">The role ids.</param>
    /// <param name="scopeId">The scope id.</param>
    public void RemoveRolesFromScope(Guid[] roleIdCollection, Guid? scopeId)
    {
        ServiceRetry.Execute(delegate { Service.RemoveRolesFromScope(roleIdCollection, scopeId); });
    }

    /// <summary>
    /// Remove a Scope
    /// </summary>
    /// <param name="scope">The scope.</param>
    public void RemoveScope(ScopeDTO scope)
    {
        // This method takes the full ScopeDTO, not an id, unlike the Add/Remove methods above.
        ServiceRetry.Execute(delegate { Service.RemoveScope(scope); });
    }

    /// <summary>
    /// Update a scope
    /// </summary>
    /// <param name="scope">The scope.</param>
    /// <returns>The id of the updated scope</returns>
    public Guid UpdateScope(ScopeDTO scope)
    {
        return ServiceRetry.Execute(delegate { return Service.UpdateScope(scope); });
    }

    /// <summary>
    /// Retreive a Scope by its id
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    public ScopeDTO GetScopeByScopeId(Guid? scopeId)
    {
        // scopeId is nullable here, although it names a single scope to fetch. Null is forwarded
        // unchanged.
        return ServiceRetry.Execute(delegate { return Service.GetScopeByScopeId(scopeId); });
    }
    #endregion

    #region Scope Type management

    /// <summary>
    /// Retreive all Scope type.
    /// </summary>
    /// <returns>Array of ScopeType</returns>
    public ScopeTypeDTO[] GetAllScopeTypes()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllScopeTypes(); });
    }

    /// <summary>
    /// Retreive a scope type by its name.
    /// </summary>
    /// <param name="scopeTypeName">The scope type name.</param>
    /// <returns>Found scope type.</returns>
    public ScopeTypeDTO GetScopeTypeByName(string scopeTypeName)
    {
        return ServiceRetry.Execute(delegate { return Service.GetScopeTypeByName(scopeTypeName); });
    } 
    #endregion

    #region Utility

    /// <summary>
    /// Gets the scopes where user is admin to ets.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="etsName">Name of the ets.</param>
    public Guid?[] GetScopesWhereUserIsAdminToEts(string userName, string etsName)
    {
        // userName comes before etsName, the opposite of HasPermissionInScope. Both are strings,
        // so a swap compiles. The result's element type is Guid?, so callers must expect null
        // entries.
        return ServiceRetry.Execute(delegate { return Service.GetScopesWhereUserIsAdminToEts(userName, etsName); });
    }

    /// <summary>
    /// Checks whether a user has a permission on an ets in a scope.
    /// </summary>
    /// <param name="etsName">Name of the ets.</param>
    /// <param name="permissionId">The permission id.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="scopeId">The scope id.</param>
    /// <param name="recurrent">if true search permission with recurent option at true</param>
    public int HasPermissionInScope(string etsName, int permissionId, string userName, Guid? scopeId, bool recurrent)
    {
        // etsName is first and userName fourth. The int result is passed back unchanged; this
        // class gives its values no meaning.
        return ServiceRetry.Execute(delegate { return Service.HasPermissionInScope(etsName, permissionId, userName, scopeId, recurrent); });
    }

    #endregion

    #region PermissionType management

    /// <summary>
    /// Retreive all permissionType type.
    /// </summary>
    /// <returns>Array of PermissionType</returns>
    public PermissionTypeDTO[] GetAllPermissionTypes()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllPermissionTypes(); });
    }

    /// <summary>
    /// Update or Add a permission type and its permission type values which are also added or updated
    /// </summary>
    /// <param name="permissionType">Permission type to add or update</param>
    /// <param name="deletedPermissionTypeValueIds">Array of permission type values ids deleted</param>
    /// <returns>The permissionType folowing the update and if neccessary with theadded or updated permission types values</returns>
    public PermissionTypeDTO UpdatePermissionTypeAndPermissionTypeValues(PermissionTypeDTO permissionType, Guid[] deletedPermissionTypeValueIds)
    {
        // The permission type and the ids of values to delete go in one request. New value ids are
        // found only in the returned DTO, not in permissionType.
        return ServiceRetry.Execute(delegate { return Service.UpdatePermissionTypeAndPermissionTypeValues(permissionType, deletedPermissionTypeValueIds); });
    }

    /// <summary>
    /// Remove permission types by providing their ids
    /// </summary>
    /// <param name="permissionTypeIds">Permission types to delete</param>
    public void RemovePermissionTypes(Guid[] permissionTypeIds)
    {
        // All ids are sent in one request. An empty or null array is forwarded without a check.
        ServiceRetry.Execute(delegate { Service.RemovePermissionTypes(permissionTypeIds); });
    }
    #endregion

    #region ETSType management

    /// <summary>
    /// Retreive all etsType type.
    /// </summary>
    /// <returns>Array of EtsType</returns>
    public EtsTypeDTO[] GetAllEtsTypes()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllEtsTypes(); });
    }

    /// <summary>
    /// Retreive an EtsType by its name (case unsensitive)
    /// </summary>
    /// <param name="typeName">The EtsType name</param>
    /// <returns>a EtsTypeDTO or null</returns>
    public EtsTypeDTO GetEtsTypeByTypeName(string typeName)
    {
        // Any case handling of typeName happens beyond this class. This method forwards the string
        // unchanged, and a null result is passed straight back.
        return ServiceRetry.Execute(delegate { return Service.GetEtsTypeByTypeName(typeName); });
    } 
    #endregion

    #region RightToRoleAssociation Management

    /// <summary>
    /// Retreive all right to role association
    /// </summary>
    /// <returns>Array of right to role association</returns>
    public RightToRoleDTO[] GetAllRightToRoleAssociations()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllRightToRoleAssociations(); });
    }

    /// <summary>
    /// Retreive all right to role association for a given role
    /// </summary>
    /// <param name="roleId">The role id</param>
    /// <returns>Array of right to role association</returns>
    public RightToRoleDTO[] GetRightToRoleAssociationsByRoleId(Guid roleId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetRightToRoleAssociationsByRoleId(roleId); });
    }

    /// <summary>
    /// Update right to role association
    /// </summary>
    /// <param name="associations">Associations to update</param>
    public void UpdateRightToRoleAssociation(RightToRoleDTO[] associations)
    {
        // The whole array goes in a single request. This method does not merge or deduplicate
        // entries.
        ServiceRetry.Execute(delegate { Service.UpdateRightToRoleAssociation(associations); });
    }
    #endregion

    #region PermissionToRoleDTO Management

    /// <summary>
    /// Retreive all permission to role association
    /// </summary>
    /// <returns>Array of permission to role association</returns>
    public PermissionToRoleDTO[] GetAllPermissionToRoleAssociations()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllPermissionToRoleAssociations(); });
    }

    /// <summary>
    /// Retreive all permission to role association for a given role
    /// </summary>
    /// <param name="roleId">The role id</param>
    /// <returns>Array of permission to role association</returns>
    public PermissionToRoleDTO[] GetPermissionToRoleAssociationsByRoleId(Guid roleId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetPermissionToRoleAssociationsByRoleId(roleId); });
    }

    /// <summary>
    /// Update permission to role association
    /// </summary>
    /// <param name="associations">Associations to update</param>
    public void UpdatePermissionToRoleAssociation(PermissionToRoleDTO[] associations)
    {
        // Same shape as UpdateRightToRoleAssociation: one request and no client-side filtering.
        ServiceRetry.Execute(delegate { Service.UpdatePermissionToRoleAssociation(associations); });
    }

    /// <summary>
    /// Remove permissionsToRoleAssociations by permissionid
    /// </summary>
    public void RemovePermissionToRoleAssociationsByPermissionId(Guid permissionId)
    {
        // This removes by permission id. Pair it with RemovePermission when both the permission
        // and its role links must go; this method does neither for you.
        ServiceRetry.Execute(delegate { Service.RemovePermissionToRoleAssociationsByPermissionId(permissionId); });
    }
    #endregion

    #region Parameters

    /// <summary>
    /// Get preferences by userid
    /// </summary>
    /// <param name="userId">The user id.</param>
    public ParametersDTO[] GetParametersByUserId(Guid? userId)
    {
        // A null userId is forwarded as is. This method gives it no special meaning.
        return ServiceRetry.Execute(delegate { return Service.GetParametersByUserId(userId); });
    }

    /// <summary>
    /// Update a parameter
    /// </summary>
    /// <param name="parameters">The parameter.</param>
    /// <returns>the id of the added or updated parameter</returns>
    public Guid UpdateParameters(ParametersDTO parameters)
    {
        // The returned Guid is the id of the added or updated parameter. The argument is not
        // updated with it.
        return ServiceRetry.Execute(delegate { return Service.UpdateParameters(parameters); });
    }

    /// <summary>
    /// Remove a parameter
    /// </summary>
    /// <param name="id">The parameter id.</param>
    public void RemoveParameters(Guid id)
    {
        ServiceRetry.Execute(delegate { Service.RemoveParameters(id); });
    }
    #endregion

    #region RoleValidity

    /// <summary>
    /// Gets the role validity by role id.
    /// </summary>
    /// <param name="id">The id.</param>
    public RoleValidityDTO[] GetRoleValidityByRoleId(Guid id)
    {
        // An array is returned, so a role may come back with several validity records or none.
        return ServiceRetry.Execute(delegate { return Service.GetRoleValidityByRoleId(id); });
    }

    /// <summary>
    /// Removes the role validity.
    /// </summary>
    /// <param name="id">The id.</param>
    public void RemoveRoleValidity(Guid id)
    {
        ServiceRetry.Execute(delegate { Service.RemoveRoleValidity(id); });
    }

    /// <summary>
    /// Gets the role validity day by role validity id.
    /// </summary>
    /// <param name="id">The id.</param>
    public RoleValidityDayDTO[] GetRoleValidityDayByRoleValidityId(Guid id)
    {
        return ServiceRetry.Execute(delegate { return Service.GetRoleValidityDayByRoleValidityId(id); });
    }

    /// <summary>
    /// Removes the role validity day.
    /// </summary>
    /// <param name="id">The id.</param>
    public void RemoveRoleValidityDay(Guid id)
    {
        // This removes one validity day by its own id, not by role or validity id.
        ServiceRetry.Execute(delegate { Service.RemoveRoleValidityDay(id); });
    }

    /// <summary>
    /// Gets all role summary (Only Role general data).
    /// </summary>
    public RoleDTO[] GetAllRoleSummary()
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllRoleSummary(); });
    }

    /// <summary>
    /// Gets all roles in scope.
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    public RoleDTO[] GetAllRolesInScope(Guid? scopeId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllRolesInScope(scopeId); });
    }

    /// <summary>
    /// Gets all roles associated to user and scope.
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    /// <param name="userId">The user id.</param>
    public RoleDTO[] GetAllRolesAssociatedToUserAndScope(Guid? scopeId, Guid userId)
    {
        // Scope first, user second, the reverse of GetRolesAssociatedToUserAndScope. A plain Guid
        // scope id lets a swap compile unnoticed.
        return ServiceRetry.Execute(delegate { return Service.GetAllRolesAssociatedToUserAndScope(scopeId,userId); });
    }

    /// <summary>
    /// Retreive role associated to scope.
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    public RoleDTO[] GetRolesAssociatedToScope(Guid? scopeId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetRolesAssociatedToScope(scopeId); });
    }

    /// <summary>
    /// Gets the roles associated to user and scope.
    /// </summary>
    /// <param name="userId">The user id.</param>
    /// <param name="scopeId">The scope id.</param>
    public RoleDTO[] GetRolesAssociatedToUserAndScope(Guid userId, Guid? scopeId)
    {
        // User first, scope second. See the note on GetAllRolesAssociatedToUserAndScope for the
        // order trap.
        return ServiceRetry.Execute(delegate { return Service.GetRolesAssociatedToUserAndScope(userId,scopeId); });
    }
    #endregion

    #region Importexport
    /// <summary>
    /// Exports the database.
    /// </summary>
    /// <param name="fullFilePath">The full file path.</param>
    /// <param name="exportUsers">if set to <c>true</c> [export users].</param>
    /// <param name="exportEts">if set to <c>true</c> [export ets].</param>
    /// <param name="exportRoles">if set to <c>true</c> [export roles].</param>
    /// <param name="exportDss">if set to <c>true</c> [export dss].</param>
    /// <param name="exportConstraints">if set to <c>true</c> [export constraints].</param>
    public void ExportDatabase(string fullFilePath, bool exportUsers = false,bool exportEts = false, 
      bool exportRoles = false,bool exportDss = false, bool exportConstraints = false)
    {
      // Every flag defaults to false, so a call that passes only the path sets none of them.
      // Defaults are taken from the declaration the caller compiles against. A call through
      // ISecurityAdministrationService uses the interface's defaults, and changing the defaults
      // here reaches callers only once they are rebuilt. Five adjacent bools are easy to misplace,
      // so pass them by name at call sites.
      ServiceRetry.Execute(delegate { Service.ExportDatabase(fullFilePath, exportUsers, exportEts, exportRoles, exportDss, exportConstraints); });
    }

    /// <summary>
    /// Imports the database.
    /// </summary>
    /// <param name="fullFilePath">The full file path.</param>
    /// <param name="resetbefore">if set to <c>true</c> [resetbefore].</param>
    /// <param name="importUsers">if set to <c>true</c> [import users].</param>
    /// <param name="importEts">if set to <c>true</c> [import ets].</param>
    /// <param name="importRoles">if set to <c>true</c> [import roles].</param>
    /// <param name="importDss">if set to <c>true</c> [import dss].</param>
    /// <param name="importConstraints">if set to <c>true</c> [import constraints].</param>
    public int ImportDatabase(string fullFilePath, bool resetbefore = false, 
      bool importUsers = false, bool importEts = false, bool importRoles = false, 
      bool importDss = false,bool importConstraints = false)
    {
      // resetbefore is the first bool, ahead of the import flags, unlike ExportDatabase. A
      // positional call written to match the export order sets resetbefore instead of importUsers.
      // Because the delegate holds the full call, any repeated attempt sends resetbefore with the
      // same value. The int result is returned unchanged.
      return ServiceRetry.Execute(delegate { return Service.ImportDatabase(fullFilePath, resetbefore, importUsers, importEts, importRoles, importDss, importConstraints); });
    }

    /// <summary>
    /// Exports the database for SAM.
    /// </summary>
    public string ExportDatabaseForSAM()
    {
      return ServiceRetry.Execute(delegate { return Service.ExportDatabaseForSAM(); });
    }
    #endregion
    
    #region Device

    /// <summary>
    /// Gets all device models.
    /// </summary>
    public DeviceModelsDTO[] GetAllDeviceModels()
    {
      // Same wrapping as the other calls. The array is returned exactly as the service sends it.
      return ServiceRetry.Execute(delegate { return Service.GetAllDeviceModels(); });
    }

    /// <summary>
    /// Removes the device model.
    /// </summary>
    /// <param name="devicemodelId">The devicemodel id.</param>
    public bool RemoveDeviceModel(Guid devicemodelId)
    {
      // The bool from the service is returned unchanged. This method does not treat false as an
      // error.
      return ServiceRetry.Execute(delegate { return Service.RemoveDeviceModel(devicemodelId); });
    }

    /// <summary>
    /// Gets the device keys.
    /// </summary>
    /// <param name="devicemodelId">The devicemodel id.</param>
    public DeviceKeysDTO[] GetDeviceKeys(Guid devicemodelId)
    {
      return ServiceRetry.Execute(delegate { return Service.GetDeviceKeys(devicemodelId); });
    }

    /// <summary>
    /// Removes the device keys.
    /// </summary>
    /// <param name="deviceKeyToDelete">The device key to delete.</param>
    public void RemoveDeviceKey(DeviceKeysDTO[] deviceKeyToDelete)
    {
      // This takes an array and sends every key to delete in one request.
      ServiceRetry.Execute(delegate { Service.RemoveDeviceKey(deviceKeyToDelete); });
    }

    /// <summary>
    /// Updates the device templates.
    /// </summary>
    /// <param name="deviceModelsDto">The device models dto.</param>
    /// <param name="deviceKeysDtos">The device keys dtos.</param>
    public void UpdateDeviceTemplates(DeviceModelsDTO deviceModelsDto, DeviceKeysDTO[] deviceKeysDtos)
    {
      // The model and its keys travel together in a single request. deviceKeysDtos is forwarded as
      // given, even when null or empty.
      ServiceRetry.Execute(delegate { Service.UpdateDeviceTemplates(deviceModelsDto,deviceKeysDtos); });
    }

    /// <summary>
    /// Gets all device values for a device.
    /// </summary>
    /// <param name="deviceId">The device id.</param>
    public DeviceValuesDTO[] GetAllDeviceValuesForDevice(Guid deviceId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetAllDeviceValuesForDevice(deviceId); });
    }

    /// <summary>
    /// Gets the device keys for device.
    /// </summary>
    /// <param name="deviceId">The device id.</param>
    public  DeviceKeysDTO[] GetDeviceKeysForDevice(Guid deviceId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetDeviceKeysForDevice(deviceId); });
    }

    /// <summary>
    /// Updates the device values.
    /// </summary>
    /// <param name="deviceValues">The device values.</param>
    public  void UpdateDeviceValues(DeviceValuesDTO[] deviceValues)
    {
        // All values go in one request. This method does not check them for duplicates.
        ServiceRetry.Execute(delegate { Service.UpdateDeviceValues(deviceValues); });
    }

    /// <summary>
    /// Gets the device model by type and firmware.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="firmware">The firmware.</param>
    public  DeviceModelsDTO GetDeviceModel(string type, string firmware)
    {
        // type precedes firmware. Both are strings, so swapped arguments compile. This overload
        // and the Guid overload below are chosen by the argument types at the call site.
        return ServiceRetry.Execute(delegate { return Service.GetDeviceModel(type,firmware); }); 
    }

    /// <summary>
    /// Gets the device model.
    /// </summary>
    /// <param name="deviceModelId">The device model id.</param>
    public  DeviceModelsDTO GetDeviceModel(Guid deviceModelId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetDeviceModel(deviceModelId); }); 
    }

    /// <summary>
    /// Gets the device.
    /// </summary>
    /// <param name="addressIp">The address ip.</param>
    /// <param name="addressPort">The address port.</param>
    public  DevicesDTO GetDevice(string addressIp,int addressPort)
    {
        // addressIp is a string and addressPort an int. Neither is parsed or range-checked here.
        return ServiceRetry.Execute(delegate { return Service.GetDevice(addressIp,addressPort); }); 
    }

    /// <summary>
    /// Gets the device.
    /// </summary>
    /// <param name="deviceId">The device id.</param>
    public  DevicesDTO GetDevice(Guid deviceId)
    {
        return ServiceRetry.Execute(delegate { return Service.GetDevice(deviceId); }); 
    }

    /// <summary>
    /// Updates the device.
    /// </summary>
    /// <param name="device">The device dto.</param>
    public  Guid UpdateDevice(DevicesDTO device)
    {
        // The returned Guid is the device id the service reports. The device argument is not
        // updated with it.
        return ServiceRetry.Execute(delegate { return Service.UpdateDevice(device); });
    }

    /// <summary>
    /// Gets the device types.
    /// </summary>
    public DeviceTypeDTO[] GetDeviceTypes()
    {
      return ServiceRetry.Execute(delegate { return Service.GetDeviceTypes(); });
    }

    /// <summary>
    /// Updates the device types.
    /// </summary>
    /// <param name="deviceType">Type of the device.</param>
    public Guid UpdateDeviceTypes(DeviceTypeDTO deviceType)
    {
      // Despite the plural name, this updates a single DeviceTypeDTO and returns one id.
      return ServiceRetry.Execute(delegate { return Service.UpdateDeviceTypes(deviceType); });
    }
    #endregion

    #region Constraints
    /// <summary>
    /// Gets all the constraints without filter
    /// </summary>
    public ConstraintDTO[] GetAllConstraints()
    {
      return ServiceRetry.Execute(delegate { return Service.GetAllConstraints(); });
    }
    /// <summary>
    /// Gets the constraints.
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    /// <param name="deviceTypeId">The device type id.</param>
    public ConstraintDTO[] GetConstraints(Guid? scopeId, Guid deviceTypeId)
    {
      // This takes the same scopeId and deviceTypeId pair as UpdateConstraints and
      // RemoveConstraints. Only scopeId may be null.
      return ServiceRetry.Execute(delegate { return Service.GetConstraints(scopeId,deviceTypeId); });
    }

    /// <summary>
    /// Updates the constraints.
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    /// <param name="deviceTypeId">The device type id.</param>
    /// <param name="constraints">The constraints.</param>
    public bool UpdateConstraints(Guid? scopeId, Guid deviceTypeId, ConstraintDTO[] constraints)
    {
      // constraints is forwarded as given. This method does not treat null or an empty array
      // differently from any other value.
      return ServiceRetry.Execute(delegate { return Service.UpdateConstraints(scopeId,deviceTypeId, constraints); });
    }

    /// <summary>
    /// Removes the constraints.
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    /// <param name="deviceTypeId">The device type id.</param>
    public bool RemoveConstraints(Guid? scopeId, Guid deviceTypeId)
    {
      // The bool result is returned unchanged. This class does not interpret false.
      return ServiceRetry.Execute(delegate { return Service.RemoveConstraints(scopeId,deviceTypeId); });
    }
    #endregion

    /// <summary>
    /// Gets security configuration.
    /// </summary>
    /// <param name="scopeId">The scope id.</param>
    public SecurityConfigurationDTO[] GetSecurityConfiguration(Guid? scopeId)
    {
        // The name is singular, but an array comes back, so a scope may yield several
        // configurations or none. A null scopeId is forwarded unchanged.
        return ServiceRetry.Execute(delegate { return Service.GetSecurityConfiguration(scopeId); });
    }

    /// <summary>
    /// Updates the security configuration.
    /// </summary>
    /// <param name="securityConfiguration">The security configuration.</param>
    public Guid UpdateSecurityConfiguration(SecurityConfigurationDTO securityConfiguration)
    {
        // The returned Guid is the id of the stored configuration. securityConfiguration itself is
        // not updated here.
        return ServiceRetry.Execute(delegate { return Service.UpdateSecurityConfiguration(securityConfiguration); });
    }
    #endregion
  }
}
