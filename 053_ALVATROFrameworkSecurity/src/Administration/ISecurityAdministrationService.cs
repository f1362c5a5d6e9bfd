using System;
using System.ServiceModel;
using ALVATRO.ToolPattern.ServiceModel;
using ALVATRO.Framework.Security.Administration.DTO;

namespace ALVATRO.Framework.Security.Administration
{
    /// <summary>
    /// Administration interface of Security Service.
    /// It provides main methods to set or get security settings.
    /// It should not be used by the application logic</summary>
    [ServiceContractVersionAttribute("1.0.0.0")]
    [ServiceContract()]
    [ServiceInactivityTimeout(3, 0, 0, 0)]
    public interface ISecurityAdministrationService
    {
        /// <summary>
        /// Get all user accounts
        /// </summary>
        /// <returns>Array of user accounts</returns>
        [Obsolete("Use GetAllUserAccounts(bool ignoreDeleted) instead.")]
        [OperationContract]
        UserAccountDTO[] GetAllUserAccount();

        /// <summary>
        /// Get all user accounts
        /// </summary>
        /// <param name="ignoreDeleted">Flag which checks if we want to ignore
        /// deleted user accounts, default includes all user added/deleted authorization</param>
        /// <returns>Array of user accounts</returns>
        [OperationContract]
        UserAccountDTO[] GetAllUserAccounts(bool ignoreDeleted);

        /// <summary>
        /// Get user account by it's proper id
        /// </summary>
        /// <param name="userId">User account id</param>
        /// <returns>User account detailed information</returns>
        [OperationContract]
        UserAccountDTO GetUserAccountById(Guid userId);

        /// <summary>
        /// Get the user account by it's username
        /// </summary>
        /// <param name="userName">User login name</param>
        /// <returns>User account</returns>
        [OperationContract]
        UserAccountDTO GetUserAccountByUserName(string userName);

        /// <summary>
        /// Get a user account collection associated to a scope
        /// </summary>
        /// <param name="scopeId">Scope id</param>
        /// <returns>User account collection</returns>
        [OperationContract]
        UserAccountDTO[] GetUserAccountsAssociatedToScope(Guid? scopeId);

        /// <summary>
        /// Get a user account collection associated to a scope
        /// </summary>
        /// <param name="scopeId">Scope id</param>
        /// <param name="roleId">Role id</param>
        /// <returns>User account collection</returns>
        [OperationContract]
        UserAccountDTO[] GetUserAccountsAssociatedToRoleAndScope(Guid roleId, Guid? scopeId);

        /// <summary>
        /// Updates a user account
        /// </summary>
        /// <param name="userAccount">User account to be updated</param>
        /// <returns>User account id updated</returns>
        [OperationContract]
        Guid UpdateUserAccount(UserAccountDTO userAccount);

        /// <summary>
        /// Get the role by it's role name
        /// </summary>
        /// <param name="roleName">Role name</param>
        /// <returns>Role with associations to permissions and users</returns>
        [OperationContract]
        RoleDTO GetRoleByRoleName(string roleName);

        /// <summary>
        /// Get all possible rolse for a ETS
        /// </summary>
        /// <param name="etsId">ETS id</param>
        /// <returns>Role collection</returns>
        [OperationContract]
        RoleDTO[] GetRoleForEts(Guid etsId);

        /// <summary>
        /// Get the roles associted to a scope
        /// </summary>
        /// <param name="scopeId">Scope id</param>
        /// <returns>Role collection</returns>
        [OperationContract]
        RoleDTO[] GetRolesAssociatedToScope(Guid? scopeId);

        /// <summary>
        /// Get the roles associted to a scope and user account
        /// </summary>
        /// <param name="userId">User Account id</param>
        /// <param name="scopeId">Scope id</param>
        /// <returns>Role collection</returns>
        [OperationContract]
        RoleDTO[] GetRolesAssociatedToUserAndScope(Guid userId, Guid? scopeId);

        /// <summary>
        /// Get all ETS list
        /// </summary>
        /// <returns>Ets list</returns>
        [OperationContract]
        EtsDTO[] GetAllEts();

        /// <summary>
        /// Get a ETS by it's proper id
        /// </summary>
        /// <param name="id">ETS id</param>
        /// <returns>ETS with children and asssociated to a role</returns>
        [OperationContract]
        EtsDTO GetEtsById(Guid id);

        /// <summary>
        /// Get the ETS by parent ID
        /// </summary>
        /// <param name="parentEtsId">Parent ETS id</param>
        /// <returns>Array of ETS</returns>
        [OperationContract]
        EtsDTO[] GetEtsByParentId(Guid parentEtsId);

        /// <summary>
        /// Get a ETS by it's proper name
        /// </summary>
        /// <param name="name">ETS name</param>
        /// <returns>Ets with children and asssociated to a role</returns>
        [OperationContract]
        EtsDTO GetEtsByName(string name);

        /// <summary>
        /// Get the ETS availables for a specific role
        /// </summary>
        /// <param name="roleId">Role id</param>
        /// <returns>Ets list</returns>
        [OperationContract]
        EtsDTO[] GetEtsForRole(Guid roleId);

        /// <summary>
        /// Updates a ETS
        /// </summary>
        /// <param name="ets">ETS to be updated</param>
        /// <returns>ETS id updated</returns>
        [OperationContract]
        Guid UpdateEts(EtsDTO ets);

        /// <summary>
        /// Removes an ETS from the model
        /// </summary>
        /// <param name="etsId">ETS to be removed</param>
        [OperationContract]
        void RemoveEtsTree(Guid etsId);

        /// <summary>
        /// Unassign an ETS from all roles that are associated with it.
        /// Note: The method was implemented because the database doesn't have a ON DELETE CASCADE
        /// command in the association table between the RolePermissionAssociation table
        /// and Permission table.
        /// </summary>
        /// <param name="etsId">The id of the ETS.</param>
        /// <returns>true if the method succeded</returns>
        [OperationContract]
        bool UnassignEtsFromAllRoles(Guid etsId);

        /// <summary>
        /// Get all permissions
        /// </summary>
        /// <returns>Permission list</returns>
        [OperationContract]
        PermissionDTO[] GetAllPermissions();

        /// <summary>
        /// Get a permission based on it's proper id
        /// </summary>
        /// <param name="id">Permission id</param>
        /// <returns>Permission</returns>
        [OperationContract]
        PermissionDTO GetPermissionById(Guid id);

        /// <summary>
        /// Get a permission collection based on an ETS id
        /// </summary>
        /// <param name="etsId">Ets id</param>
        /// <param name="recurent">Flag to indicate or not include children</param>
        /// <returns>Permission collecion</returns>
        [OperationContract]
        PermissionDTO[] GetPermissionByEtsId(Guid etsId, bool recurent);

        /// <summary>
        /// Get a permissions associated by it's proper ETS and
        /// permission id.
        /// </summary>
        /// <param name="etsId">Ets id</param>
        /// <param name="permissionId">Permission type</param>
        /// <returns>Permission collection</returns>
        [OperationContract]
        PermissionDTO[] GetPermissionsByEtsIdAndPermissionId(Guid etsId, int permissionId);

        /// <summary>
        /// Updates a permission
        /// </summary>
        /// <param name="permission">Permission to be updated</param>
        /// <returns>Permission id updated</returns>
        [OperationContract]
        Guid UpdatePermission(PermissionDTO permission);

        /// <summary>
        /// Remove a permission from the model
        /// </summary>
        /// <param name="permissionId">Permission id</param>
        [OperationContract]
        void RemovePermission(Guid permissionId);

        /// <summary>
        /// Get the scope list
        /// </summary>
        /// <returns>Scope list</returns>
        [OperationContract]
        ScopeDTO[] GetAllScopes();

        /// <summary>
        /// Get all user and roles associations by User Id and Scope Id
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="scopeId">Scope id</param>
        /// <returns>User and role association collection</returns>
        [OperationContract]
        UserToRoleDTO[] GetUserToRoleAssociationsByUserIdAndScopeId(Guid? userId, Guid? scopeId);

        /// <summary>
        /// Get all user and roles associations by Role Id and Scope Id
        /// </summary>
        /// <param name="roleId">Role Id</param>
        /// <param name="scopeId">Scope id</param>
        /// <returns>User and role association collection</returns>
        [OperationContract]
        UserToRoleDTO[] GetUserToRoleAssociationsByRoleIdAndScopeId(Guid? roleId, Guid? scopeId);

        /// <summary>
        /// Updates a user and role association
        /// </summary>
        /// <param name="association">Association to be updated</param>
        /// <returns>Association id updated</returns>
        [OperationContract]
        Guid UpdateUserToRoleAssociation(UserToRoleDTO association);

        /// <summary>
        /// Removes all the user and role association by user Id
        /// </summary>
        /// <param name="userId">User id</param>
        [OperationContract]
        void RemoveUserToRoleAssociationByUserId(Guid userId);

        /// <summary>
        /// Get collcetion of permission and role associations
        /// </summary>
        /// <returns>Collection of association</returns>
        [OperationContract]
        PermissionToRoleDTO[] GetAllPermissionToRoleAssociations();

        /// <summary>
        /// Get a collection of a permission association by role id
        /// </summary>
        /// <param name="roleId">Collection of permission associations</param>
        /// <returns>Permission association</returns>
        [OperationContract]
        PermissionToRoleDTO[] GetPermissionToRoleAssociationsByRoleId(
            Guid roleId);

        /// <summary>
        /// Updates the permission to role association.
        /// </summary>
        /// <param name="associations">associations to be updated</param>
        [OperationContract]
        void UpdatePermissionToRoleAssociation(PermissionToRoleDTO[] associations);

        /// <summary>
        /// Removes a permission and a role association by a permissionId
        /// </summary>
        /// <param name="permissionId">Permission id</param>
        [OperationContract]
        void RemovePermissionToRoleAssociationsByPermissionId(Guid permissionId);

        /// <summary>
        /// Gets all the parameters from the user
        /// </summary>
        /// <param name="userId">User unique identifier</param>
        /// <returns>Parameter collection</returns>
        [OperationContract]
        ParametersDTO[] GetParametersByUserId(Guid? userId);

        /// <summary>
        /// Updates a parameter to the model
        /// </summary>
        /// <param name="parameters">Parameter to be updated</param>
        /// <returns>Parameter id updated</returns>
        [OperationContract]
        System.Guid UpdateParameters(ParametersDTO parameters);

        /// <summary>
        /// Remove a parameter
        /// </summary>
        /// <param name="id">Parameter to be updated</param>
        [OperationContract]
        void RemoveParameters(System.Guid id);

        /// <summary>
        /// Gets a role validity from its unique identifier
        /// </summary>
        /// <param name="id">Role validity unique identifier</param>
        /// <returns>A role validity</returns>
        [OperationContract]
        RoleValidityDTO[] GetRoleValidityByRoleId(Guid id);

        /// <summary>
        /// Gets the role validity day associated to the role validity id
        /// </summary>
        /// <param name="id">Role validity identifier</param>
        /// <returns>
        /// A list of role validity day
        /// </returns>
        [OperationContract]
        RoleValidityDayDTO[] GetRoleValidityDayByRoleValidityId(Guid id);

        /// <summary>
        /// Remove the role validity day
        /// </summary>
        /// <param name="id">Role validity day id</param>
        [OperationContract]
        void RemoveRoleValidityDay(Guid id);

        /// <summary>
        /// Get all roles
        /// </summary>
        /// <returns>Roles</returns>
        [OperationContract]
        RoleDTO[] GetAllRoleSummary();

        /// <summary>
        /// Get all the roles associated to scope
        /// </summary>
        /// <param name="scopeId">Scope id</param>
        /// <returns>Role list</returns>
        [OperationContract]
        RoleDTO[] GetAllRolesInScope(Guid? scopeId);

        /// <summary>
        /// Get all the roles associated to scope and user account
        /// </summary>
        /// <param name="scopeId">Scope unique identifier</param>
        /// <param name="userId">User account unique identifier</param>
        /// <returns>
        /// Roles list
        /// </returns>
        [OperationContract]
        RoleDTO[] GetAllRolesAssociatedToUserAndScope(Guid? scopeId, Guid userId);

        /// <summary>
        /// Get the user account list associated to a scope
        /// </summary>
        /// <param name="scopeId">Scope id</param>
        /// <returns>User account list associated to a scope</returns>
        [OperationContract]
        UserAccountDTO[] GetAllUsersInScope(Guid? scopeId);

        /// <summary>
        /// Get the user account list associated to a scope a role
        /// </summary>
        /// <param name="scopeId">Scope id</param>
        /// <param name="roleId">Role id</param>
        /// <returns>User account list associated to a scope a role</returns>
        [OperationContract]
        UserAccountDTO[] GetAllUsersAssociatedToRoleAndScope(Guid? scopeId, Guid roleId);

        /// <summary>
        /// Get the roles availables with validity each one
        /// </summary>
        /// <param name="roleCollection">Role collection</param>
        /// <returns>Role with validities</returns>
        [OperationContract]
        RoleDTO[] GetRoleValidityDetails(RoleDTO[] roleCollection);

        /// <summary>
        /// Get the ETS list from a list of ETS ids
        /// </summary>
        /// <param name="etsIds">ETS ids list</param>
        /// <returns>ETS List</returns>
        [OperationContract]
        EtsDTO[] GetEtsList(Guid[] etsIds);

        /// <summary>
        /// Get the role available with it's permissions
        /// </summary>
        /// <param name="roleId">Role id</param>
        /// <param name="etsId">Ets id</param>
        /// <param name="recurent">Flag to indicate or not include children</param>
        /// <returns>Role with permissions</returns>
        [OperationContract]
        PermissionDTO[] GetEtsPermissionsAssociatedToRole(Guid roleId, Guid etsId, bool recurent);

        /// <summary>
        /// Associates a role to a permission with the latest
        /// </summary>
        /// <param name="roleId">Selected role id</param>
        /// <param name="etsToAssociate">List of Ets to associate to role</param>
        /// <returns></returns>
        [OperationContract]
        bool AssociateRoleAndETS(Guid roleId, EtsDTO[] etsToAssociate);

        /// <summary>
        /// Remove the permissions disponibles to a role permissions collection
        /// </summary>
        /// <param name="roleId">Role to be disassociated</param>
        /// <param name="etsToRemove">ETS to be disassociated</param>
        [OperationContract]
        bool DisassociateRoleAndETS(Guid roleId, EtsDTO[] etsToRemove);

        /// <summary>
        /// Update user to role collection association
        /// </summary>
        /// <param name="userToRoleCollection">User to role collection</param>
        [OperationContract]
        void AssociateUsersToRole(UserToRoleDTO[] userToRoleCollection);

        /// <summary>
        /// Updates user to role collection association
        /// </summary>
        /// <param name="userToRoleCollection">User to role collection</param>
        [OperationContract]
        void AssociateRolesToUser(UserToRoleDTO[] userToRoleCollection);

        /// <summary>
        /// Add a scoped collection of user 
        /// </summary>
        /// <param name="userIdCollection">Colleciton of user id</param>
        /// <param name="scopeId">Scope id</param>
        [OperationContract]
        void AddUsersToScope(Guid[] userIdCollection, Guid? scopeId);

        /// <summary>
        /// Add a scoped collection of roles
        /// </summary>
        /// <param name="roleIdCollection">Collection of role id</param>
        /// <param name="scopeId">Scope id</param>
        [OperationContract]
        void AddRolesToScope(Guid[] roleIdCollection, Guid? scopeId);

        /// <summary>
        /// Update a role with his validity and his validity day details
        /// </summary>
        /// <param name="role">Role to be updated</param>
        /// <param name="validity">Role validity to be updated</param>
        /// <param name="validityDays">Role validity days to be updated</param>
        /// <returns>A guid of the updated role</returns>
        [OperationContract]
        Guid UpdateRoleAndValidityDetails(RoleDTO role, RoleValidityDTO validity, RoleValidityDayDTO[] validityDays);

        /// <summary>
        /// Update an ETS list availables
        /// </summary>
        /// <param name="etsList">Ets list to update</param>
        /// <param name="operationType">Update type</param>
        [OperationContract]
        void UpdateEtsList(EtsDTO[] etsList, int operationType);

        /// <summary>
        /// Removes the users from a scope
        /// </summary>
        /// <param name="userIdCollection">Collection of user id</param>
        /// <param name="scopeId">Scope id</param>
        [OperationContract]
        void RemoveUsersFromScope(Guid[] userIdCollection, Guid? scopeId);

        /// <summary>
        /// Removes a collection of roles from a scope
        /// </summary>
        /// <param name="roleIdCollection">Collection of role id</param>
        /// <param name="scopeId">Scope id</param>
        [OperationContract]
        void RemoveRolesFromScope(Guid[] roleIdCollection, Guid? scopeId);

        /// <summary>
        /// Removes a collection associations of user and roles
        /// </summary>
        /// <param name="userToRoleCollection">User to roles association collection</param>
        [OperationContract]
        void RemoveUserToRoleAssociations(UserToRoleDTO[] userToRoleCollection);

        /// <summary>
        /// Remove a scope from model
        /// </summary>
        /// <param name="scope">Scope to be removed</param>
        [OperationContract]
        void RemoveScope(ScopeDTO scope);

        /// <summary>
        /// Updates a scope
        /// </summary>
        /// <param name="scope">Scope to be updated</param>
        /// <returns>Scope id updated</returns>
        [OperationContract]
        Guid UpdateScope(ScopeDTO scope);

        /// <summary>
        /// Get a scope by its proper id
        /// </summary>
        /// <param name="scopeId">Scope id</param>
        /// <returns>Scope with children scope</returns>
        [OperationContract]
        ScopeDTO GetScopeByScopeId(Guid? scopeId);

        /// <summary>
        /// Get all scope types
        /// </summary>
        /// <returns>Scope type list</returns>
        [OperationContract]
        ScopeTypeDTO[] GetAllScopeTypes();

        /// <summary>
        /// Get a scope type defined by its name
        /// </summary>
        /// <param name="scopeTypeName">Name of the scope type to search</param>
        /// <returns>Returns the scope type that match with the criteria</returns>
        [OperationContract]
        ScopeTypeDTO GetScopeTypeByName(string scopeTypeName);

        /// <summary>
        /// Determines if a specific user account
        /// is the admin of an ETS.
        /// </summary>
        /// <param name="userName">User to be verified</param>
        /// <param name="etsName">ETS Name</param>
        /// <returns>list of scope Ids</returns>
        [OperationContract]
        Guid?[] GetScopesWhereUserIsAdminToEts(string userName, string etsName);

        /// <summary>
        /// Get all permission types
        /// </summary>
        /// <returns>Permission type list</returns>
        [OperationContract]
        PermissionTypeDTO[] GetAllPermissionTypes();

        /// <summary>
        /// Updates the permission type and permission type values.
        /// </summary>
        /// <param name="permissionType">Type of the permission to be updated</param>
        /// <param name="deletedPermissionTypeValueIds">The ids of the deleted permission type values.</param>
        /// <returns>The permission type updated</returns>
        [OperationContract]
        PermissionTypeDTO UpdatePermissionTypeAndPermissionTypeValues(PermissionTypeDTO permissionType,
                                                                      Guid[] deletedPermissionTypeValueIds);

        /// <summary>
        /// Removes the permission types.
        /// </summary>
        /// <param name="permissionTypeIds">The id list of the permissions to be removed.</param>
        [OperationContract]
        void RemovePermissionTypes(Guid[] permissionTypeIds);

        /// <summary>
        /// Get all the ETS types
        /// </summary>
        /// <returns>Ets type list</returns>
        [OperationContract]
        EtsTypeDTO[] GetAllEtsTypes();

        /// <summary>
        /// Get a ETS type by it's proper name
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <returns>ETS type</returns>
        [OperationContract]
        EtsTypeDTO GetEtsTypeByTypeName(string typeName);

        /// <summary>
        /// Get all rightTo and role associations
        /// </summary>
        /// <returns>Collection of association</returns>
        [OperationContract]
        RightToRoleDTO[] GetAllRightToRoleAssociations();

        /// <summary>
        /// Get a collection of rightTo association by role id
        /// </summary>
        /// <param name="roleId">Collection of rightTo associations</param>
        /// <returns>rightTo association</returns>
        [OperationContract]
        RightToRoleDTO[] GetRightToRoleAssociationsByRoleId(
            Guid roleId);

        /// <summary>
        /// Updates the rightTo to role association.
        /// </summary>
        /// <param name="associations">associations to be updated</param>
        [OperationContract]
        void UpdateRightToRoleAssociation(RightToRoleDTO[] associations);


        /// <summary>
        /// Get the ets availables for a specific scope
        /// </summary>
        /// <param name="scopeId">Scope id</param>
        /// <returns>Ets list</returns>
        [OperationContract]
        EtsDTO[] GetAllEtsInScope(Guid? scopeId);

        /// <summary>
        /// Get all ets of a role
        /// </summary>
        /// <param name="roleId">Role id</param>
        /// <returns>Ets list</returns>
        [OperationContract]
        EtsDTO[] GetAllEtsForRole(Guid roleId);

        /// <summary>
        /// Remove the role
        /// </summary>
        /// <param name="roleId">Role Id</param>
        [OperationContract]
        void RemoveRole(Guid roleId);

        /// <summary>
        /// Get all user and roles associations by scope id <strong>(Scope Id is assumed always not null)</strong>
        /// </summary>
        /// <param name="scopeId">Scope id</param>
        /// <returns>User and role association collection</returns>
        [OperationContract]
        UserToRoleDTO[] GetUserToRoleAssociationsByScopeId(Guid? scopeId);

        /// <summary>
        /// Remove the Role Validity
        /// </summary>
        /// <param name="id">Role validity id</param>
        [OperationContract]
        void RemoveRoleValidity(System.Guid id);


        /// <summary>
        /// Gets a role with validity in all the scope it is associatable.
        /// Reduced Set (does not return permissions.)
        /// </summary>
        /// <returns>Collection of roles and validity.</returns>
        [OperationContract]
        RoleDTO[] GetAllRoles();

        /// <summary>
        /// Check if the user has a permission type in a concrete scope
        /// </summary>
        /// <param name="etsName">Searched ETS type name</param>
        /// <param name="permissionId">Searched permision type id</param>
        /// <param name="userName">Username</param>
        /// <param name="scopeId">The scope id where to the search will be performed</param>
        /// <param name="recurrent">if false search permission in super scopes</param>
        /// <returns>Returns true/false regarding of the user has permission.</returns>
        [OperationContract]
        int HasPermissionInScope(string etsName, int permissionId, string userName, Guid? scopeId, bool recurrent);

        /// <summary>
        /// Gets the security configuration.
        /// </summary>
        /// <param name="scopeId">The scope id (can be null).</param>
        /// <returns></returns>
        [OperationContract]
        SecurityConfigurationDTO[] GetSecurityConfiguration(Guid? scopeId);

        /// <summary>
        /// Updates the security configuration.
        /// </summary>
        /// <param name="securityConfiguration">The security configuration.</param>
        /// <returns></returns>
        [OperationContract]
        Guid UpdateSecurityConfiguration(SecurityConfigurationDTO securityConfiguration);

        /// <summary>
        /// Gets all device models
        /// </summary>
        /// <returns>
        /// Device Models
        /// </returns>
        [OperationContract]
        DeviceModelsDTO[] GetAllDeviceModels();

        /// <summary>
        /// Removes device model, associated device keys and device and device values
        /// </summary>
        /// <param name="devicemodelId"></param>
        /// <returns>
        /// True if removed successfully, false if there are devices with that model.
        /// </returns>
        [OperationContract]
        bool RemoveDeviceModel(Guid devicemodelId);

        /// <summary>
        /// Get all device keys for a model template.
        /// </summary>
        /// <param name="devicemodelId">Device model id.</param>
        /// <returns> An array of device keys.</returns>
        [OperationContract]
        DeviceKeysDTO[] GetDeviceKeys(Guid devicemodelId);

        /// <summary>
        /// Removes the device key.
        /// </summary>
        /// <param name="deviceKeyToDelete">The device key to delete.</param>
        [OperationContract]
        void RemoveDeviceKey(DeviceKeysDTO[] deviceKeyToDelete);
        /// <summary>
        /// Updates the device templates.
        /// </summary>
        /// <param name="deviceModelsDto">The device models dto.</param>
        /// <param name="deviceKeysDtos">The device keys dtos.</param>
        [OperationContract]
        void UpdateDeviceTemplates(DeviceModelsDTO deviceModelsDto, DeviceKeysDTO[] deviceKeysDtos);

        /// <summary>
        /// Gets the device values for a device.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <returns></returns>
        [OperationContract]
        DeviceValuesDTO[] GetAllDeviceValuesForDevice(Guid deviceId);

        /// <summary>
        /// Gets the device keys for device.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <returns></returns>
        [OperationContract]
        DeviceKeysDTO[] GetDeviceKeysForDevice(Guid deviceId);

        /// <summary>
        /// Updates the device values.
        /// </summary>
        /// <param name="deviceValues">The device values.</param>
        [OperationContract]
        void UpdateDeviceValues(DeviceValuesDTO[] deviceValues);

        /// <summary>
        /// Get the device model by type and firmware.
        /// </summary>
        /// <param name="type">The device model type.</param>
        /// <param name="firmware">The firmware.</param>
        /// <returns>A device model</returns>
        [OperationContract(Name = "GetDeviceModelByTypeAndFirmware")]
        DeviceModelsDTO GetDeviceModel(string type, string firmware);

        /// <summary>
        /// Gets the device model.
        /// </summary>
        /// <param name="deviceModelId">The device model id.</param>
        /// <returns>A device model</returns>
        [OperationContract(Name = "GetDeviceModel")]
        DeviceModelsDTO GetDeviceModel(Guid deviceModelId);

        /// <summary>
        /// Get a device by its IP 
        /// </summary>
        /// <param name="addressIp">Device IP Address</param>
        /// <param name="addressPort">Device IP Port</param>
        /// <returns></returns>
        [OperationContract(Name = "GetDeviceByIPConfiguration")]
        DevicesDTO GetDevice(string addressIp, int addressPort);

        /// <summary>
        /// Get the device by it's id.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <returns>The device</returns>
        [OperationContract(Name = "GetDevice")]
        DevicesDTO GetDevice(Guid deviceId);

        /// <summary>
        /// Updates the device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        [OperationContract]
        Guid UpdateDevice(DevicesDTO device);

        /// <summary>
        /// Exports the database.
        /// </summary>
        /// <param name="fullFilePath">The file path where the database is going to be exported.</param>
        /// <param name="exportUsers">if set to <c>true</c> the operation will export the users groups and users models.</param>
        /// <param name="exportEts">if set to <c>true</c> the operation will export the ets groups and ets models.</param>
        /// <param name="exportRoles">if set to <c>true</c> the operation will export the security roles and permissions models.</param>
        /// <param name="exportDss">if set to <c>true</c> the operation will export the devices types and devices.</param>
        /// <param name="exportConstraints">if set to <c>true</c> the operation will export the ets constraints.</param>
        [OperationContract]
        void ExportDatabase(string fullFilePath, bool exportUsers = false, bool exportEts = false,
                            bool exportRoles = false, bool exportDss = false, bool exportConstraints = false);

        /// <summary>
        /// Imports the database.
        /// </summary>
        /// <param name="fullFilePath">The file path where the database is going to be imported.</param>
        /// <param name="resetbefore">if set to <c>true</c> it cleans the database before updating.</param>
        /// <param name="importUsers">if set to <c>true</c> the operation will import the users groups and users models.</param>
        /// <param name="importEts">if set to <c>true</c> the operation will import the ets groups and ets models.</param>
        /// <param name="importRoles">if set to <c>true</c> the operation will import the security roles and permissions models.</param>
        /// <param name="importDss">if set to <c>true</c> the operation will import the devices types and devices models.</param>
        /// <param name="importConstraints">if set to <c>true</c> the operation will import the ets constraints.</param>
        [OperationContract]
        int ImportDatabase(string fullFilePath, bool resetbefore = false, bool importUsers = false, bool importEts = false,
            bool importRoles = false, bool importDss = false, bool importConstraints = false);

        /// <summary>
        /// Exports the database for SAM.
        /// </summary>
        /// <returns>a string with the current users in the database</returns>
        [OperationContract]
        string ExportDatabaseForSAM();

        /// <summary>
        /// Gets the device types.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        DeviceTypeDTO[] GetDeviceTypes();

        /// <summary>
        /// Updates the device types.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        [OperationContract]
        Guid UpdateDeviceTypes(DeviceTypeDTO deviceType);

        /// <summary>
        /// Gets all constraints.
        /// </summary>
        /// <returns>List of constraints</returns>
        [OperationContract]
        ConstraintDTO[] GetAllConstraints();

        /// <summary>
        /// Gets all constraints in the given device and scope or null and device and scope in parent.
        /// </summary>
        /// <param name="scopeId">Scope id.</param>
        /// <param name="deviceTypeId">Device type id.</param>
        /// <returns>List of constraints</returns>
        [OperationContract]
        ConstraintDTO[] GetConstraints(Guid? scopeId, Guid deviceTypeId);

        /// <summary>
        /// Updates constraints table
        /// </summary>
        /// <param name="scopeId">Scope id.</param>
        /// <param name="deviceTypeId">Device type id.</param>
        /// <param name="constraints">Constraint information.</param>
        /// <returns>True</returns>
        [OperationContract]
        bool UpdateConstraints(Guid? scopeId, Guid deviceTypeId, ConstraintDTO[] constraints);

        /// <summary>
        /// Remove constraints for given device and scope.
        /// </summary>
        /// <param name="scopeId">Scope id.</param>
        /// <param name="deviceTypeId">Device type id.</param>
        /// <returns>Operation Success</returns>
        [OperationContract]
        bool RemoveConstraints(Guid? scopeId, Guid deviceTypeId);

    }
}
