using System;
using System.ServiceModel;
using ALVATRO.Framework.Security.Communication;
using ALVATRO.ToolPattern.Security;
using ALVATRO.ToolPattern.Security.Entities;
using ALVATRO.ToolPattern.ServiceModel;

namespace ALVATRO.Framework.Security
{
    /// <summary>
    /// This interface defines core authentication and authorization methods.
    /// It should be implemented in all security provider to have a generic usage to access security information.
    /// </summary>
    [ServiceContractVersionAttribute("1.0.0.0")]
    [ServiceInactivityTimeoutAttribute(3, 0, 0, 0)]
    [ServiceContract]
    public interface ISecurityService
    {
        #region Interface members

        /// <summary>
        /// Authenticates the specified authenticationCredentials using credentials defined in the strategy
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/Authenticate 
        /// *	[Parameter] string authenticationCredentials
        /// </summary>
        /// <param name="authenticationCredentials">The authenticationCredentials.</param>
        /// <returns></returns>
        [OperationContract(Name = "AuthenticateByCredentials")]
        [NetDataContract]
        ISecurityToken Authenticate(IAuthenticationCredentials authenticationCredentials);


        /// <summary>
        /// Authenticates the user and provides information about the minimum inactivity
        /// minutes session.
        /// </summary>
        /// <param name="authenticationCredentials">The authentication credentials.</param>
        /// <param name="minInactivityPeriod">The min inactivity period.</param>
        /// <returns></returns>
        [OperationContract(Name = "AuthenticateByCredentialsMinInactivity")]
        [NetDataContract]
        ISecurityToken Authenticate(IAuthenticationCredentials authenticationCredentials, out int minInactivityPeriod);

        /// <summary>
        /// Validates the specified authenticationCredentials.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/Validate
        /// *	[Parameter] string authenticationCredentials
        /// </summary>
        /// <param name="authenticationCredentials">The authenticationCredentials.</param>
        /// <returns></returns>
        [OperationContract]
        [NetDataContract]
        bool Validate(IAuthenticationCredentials authenticationCredentials);

        /// <summary>
        /// Authenticates the specified token.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/AuthenticateToken
        /// *	[Parameter] string token
        /// </summary> 
        /// <param name="token">WindowsIdentity token.</param>
        /// <returns></returns>
        [OperationContract(Name = "AuthenticateByToken")]
        [NetDataContract]
        bool Authenticate(ISecurityToken token);

        /// <summary>
        /// Renews a token.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/RenewToken
        /// *	[Parameter] string token
        /// </summary>
        /// <param name="token">ID token of the principal to renew.</param> 
        /// <returns>True if the context a new token; otherwise false.</returns>
        [OperationContract]
        [NetDataContract]
        ISecurityToken RenewToken(ISecurityToken token);

        /// <summary>
        /// Gets the user details given and User name.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] SecurityService.asmx/GetUserDetails
        /// *	[Parameter] string username.
        /// </summary> 
        /// <param name="username">The username.</param>
        /// <returns>An IUserEntity object with user details</returns>
        [OperationContract]
        [NetDataContract]
        IUserEntity GetUserDetails(string username);

        /// <summary>
        /// Determines whether principal has specified permission value
        /// over the entity type in the sepcified scope.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/HasPermission
        /// *	[OverloadedImplementationRequired]
        /// *	[Parameter] string token
        /// *	[Parameter] string etsName
        /// *	[Parameter] int permission
        /// *	[Parameter] string scopeId
        /// *	[Parameter] int permissionValue
        /// </summary> 
        /// <param name="token">Security token.</param>
        /// <param name="etsName">The name of the ETS.</param>
        /// <param name="permission">The permission value.</param>
        /// <param name="scopeId">The scope id.</param>
        /// <param name="permissionValue">The permission value.</param>
        /// <returns>
        /// 	<c>true</c> if the security user has the requested permission to the etsName.
        /// </returns>
        /// <exception cref="UnauthorizedException">if the user is not valid.</exception>
        [OperationContract(Name = "HasPermission")]
        [NetDataContract]
        bool HasPermission(ISecurityToken token, string etsName, int permission, Guid? scopeId, int permissionValue);

        /// <summary>
        /// Determines whether the principal is in the specified role.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] SecurityService.asmx/IsInRole
        /// *	[Parameter] string roleName
        /// </summary> 
        /// <param name="token">Security token.</param>
        /// <param name="roleName">Name of the role.</param>
        /// <returns>
        /// 	<c>true</c> if the security user has the requested role; otherwise, <c>false</c>.
        /// </returns>
        [OperationContract]
        [NetDataContract]
        bool IsInRole(ISecurityToken token, string roleName);


        /// <summary>
        /// Gets the user name.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/GetUserName
        /// </summary>
        /// <param name="token">Security token.</param>
        /// <returns></returns>
        [OperationContract]
        [NetDataContract]
        string GetUserName(ISecurityToken token);

        /// <summary>
        /// Determines whether the identity has been authenticated.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/IsAuthenticated
        ///  </summary> 
        /// <param name="token">The token.</param>
        /// <returns>
        /// 	<c>true</c> if authenticated; otherwise, <c>false</c>.
        /// </returns>
        [OperationContract]
        [NetDataContract]
        bool IsAuthenticated(ISecurityToken token);

        /// <summary>
        /// Validate a security token
        /// </summary>
        /// <param name="token">Security token to validate</param>
        [OperationContract]
        [NetDataContract]
        void ValidateToken(ISecurityToken token);


        /// <summary>
        /// Gets the security values.
        /// </summary>
        /// <param name="token">Security token.</param>
        /// <param name="scopeId">The scope id.</param>
        /// <param name="permission">The permission.</param>
        /// <param name="etsName">Name of the ets.</param>
        /// <returns></returns>
        [OperationContract,NetDataContract]
        int[] GetPermissionValues(ISecurityToken token, string etsName, int permission, Guid? scopeId);

        /// <summary>
        /// Gets the value of the security permission.
        /// </summary>
        /// <param name="token">Security token.</param>
        /// <param name="etsName">The name of the ETS.</param>
        /// <param name="permission">The permission value.</param>
        /// <param name="scopeId">The scope id.</param>
        /// <returns></returns>
        int? GetPermissionValue(ISecurityToken token, string etsName, int permission, Guid? scopeId);

        /// <summary>
        /// Determines whether principal has a permission value greater than the specified one
        /// over the entity type in the sepcified scope.
        /// </summary>
        /// <param name="token">Security token.</param>
        /// <param name="etsName">Name of the ets.</param>
        /// <param name="permission">The permission.</param>
        /// <param name="permissionValue">The permission value.</param>
        /// <param name="scopeId">The scope id.</param>
        /// <returns>
        /// 	<c>true</c> if principal has a permission value greater than the specified one
        /// over the entity type in the sepcified scope
        /// </returns>
        /// <exception cref="UnauthorizedException">if the user is not valid.</exception>
        [OperationContract,NetDataContract]
        bool HasPermissionValueHigherThan(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId);

        /// <summary>
        /// Determines whether principal has value lower than the specified one
        /// over the entity type in the sepcified scope.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/HasPermissionValueLowerThan
        /// *	[OverloadedImplementationRequired]
        /// *	[Parameter] string token
        /// *	[Parameter] string etsName
        /// *	[Parameter] int permission
        /// *	[Parameter] string value
        /// *	[Parameter] string scopeId
        /// </summary> 
        /// <param name="token">Security token.</param>
        /// <param name="etsName">Name of the ets.</param>
        /// <param name="permission">The permission.</param>
        /// <param name="permissionValue">The permission value.</param>
        /// <param name="scopeId">The scope id.</param>
        /// <returns>
        /// 	<c>true</c> if principal has a value lower than the specified one
        /// over the entity type in the sepcified scope
        /// </returns>
        ///<exception cref="UnauthorizedException">if the user is not valid.</exception>
        [OperationContract,NetDataContract]
        bool HasPermissionValueLowerThan(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId);

        /// <summary>
        /// Determines whether principal has a value greater than or equals to the specified one
        /// over the entity type in the sepcified scope.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/HasPermissionValueHigherThanOrEquals
        /// *	[OverloadedImplementationRequired]
        /// *	[Parameter] string token
        /// *	[Parameter] string etsName
        /// *	[Parameter] int permission
        /// *	[Parameter] int value
        /// *	[Parameter] string scopeId
        /// </summary> 
        /// <param name="token">Security token.</param>
        /// <param name="etsName"></param>
        /// <param name="permission"></param>
        /// <param name="permissionValue"></param>
        /// <param name="scopeId"></param>
        /// <returns>
        /// 	<c>true</c> if principal has a value greater than or equals to the specified one
        /// over the entity type in the sepcified scope
        /// </returns>
        ///<exception cref="UnauthorizedException">if the user is not valid.</exception>
        [OperationContract,NetDataContract]
        bool HasPermissionValueHigherThanOrEquals(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId);

        /// <summary>
        /// Determines whether principal has value lower than or equals to the specified one
        /// over the entity type in the sepcified scope.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] ../SecurityService.asmx/HasPermissionValueLowerThanOrEquals
        /// *	[OverloadedImplementationRequired]
        /// *	[Parameter] string token
        /// *	[Parameter] string etsName
        /// *	[Parameter] int permission
        /// *	[Parameter] int value
        /// *	[Parameter] string scopeId
        /// </summary> 
        /// <param name="token">Security token.</param>
        /// <param name="etsName"></param>
        /// <param name="permission"></param>
        /// <param name="permissionValue"></param>
        /// <param name="scopeId"></param>
        /// <returns>
        /// 	<c>true</c> if principal has a value lower than or equals to the specified one
        /// over the entity type in the sepcified scope
        /// </returns>
        /// <exception cref="UnauthorizedException">if the user is not valid.</exception>
        [OperationContract,NetDataContract]
        bool HasPermissionValueLowerThanOrEquals(ISecurityToken token, string etsName, int permission, int permissionValue, Guid? scopeId);

        #endregion
    }
}
