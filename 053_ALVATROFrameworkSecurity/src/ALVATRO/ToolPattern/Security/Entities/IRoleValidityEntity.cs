namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The period in which a role holds, with its days.
    /// </summary>
    public interface IRoleValidityEntity
    {
        Guid RoleValidityId { get; set; }

        Guid RoleId { get; set; }

        bool IsActive { get; set; }

        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }

        ICollection<IRoleValidityDayEntity> ValidityDays { get; set; }
    }
}
