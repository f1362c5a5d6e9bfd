namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A role of a user, with its secured elements, its validity and the scope it holds in.
    /// </summary>
    public interface IUserRoleEntity : IRoleEntity
    {
        ICollection<IEtsEntity> EtsCollection { get; set; }

        ICollection<IRoleValidityEntity> Validity { get; set; }

        Guid? ScopeIdInRole { get; set; }

        int? PermissionStrategy { get; set; }
    }
}
