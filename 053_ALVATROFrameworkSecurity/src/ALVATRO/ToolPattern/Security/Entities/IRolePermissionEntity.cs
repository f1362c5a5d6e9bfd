namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;

    /// <summary>
    /// A permission given to a role, with the value it has for that role.
    /// </summary>
    public interface IRolePermissionEntity : IPermissionEntity
    {
        Guid RoleId { get; set; }

        int PermissionValue { get; set; }
    }
}
