namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;

    /// <summary>
    /// A permission given to a role, with the value it has for that role.
    /// </summary>
    public interface IRolePermissionEntity
    {
        Guid RoleId { get; set; }

        Guid PermissionId { get; set; }

        int Id { get; set; }

        Guid Guid { get; set; }

        string PermissionName { get; set; }

        bool DefaultValue { get; set; }

        string Description { get; set; }

        int PermissionValue { get; set; }
    }
}
