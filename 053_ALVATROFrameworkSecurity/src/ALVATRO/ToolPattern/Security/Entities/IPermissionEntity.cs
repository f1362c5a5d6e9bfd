namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;

    /// <summary>
    /// A permission of a secured element.
    /// </summary>
    public interface IPermissionEntity
    {
        Guid PermissionId { get; set; }

        Int32 Id { get; set; }

        Guid Guid { get; set; }

        String PermissionName { get; set; }

        Boolean DefaultValue { get; set; }

        String Description { get; set; }
    }
}
