namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A secured element (ETS) with its permissions, its role permissions and its child elements.
    /// </summary>
    public interface IEtsEntity
    {
        Guid EtsId { get; }

        Guid Guid { get; set; }

        bool Main { get; set; }

        string Name { get; set; }

        Guid ParentEtsId { get; }

        string Description { get; set; }

        ICollection<IPermissionEntity> Permissions { get; set; }

        ICollection<IRolePermissionEntity> RolePermissions { get; set; }

        ICollection<IEtsEntity> EtsCollection { get; set; }
    }
}
