namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;

    /// <summary>
    /// A day of a role validity, with its hours.
    /// </summary>
    public interface IRoleValidityDayEntity
    {
        Guid RoleValidityDayId { get; set; }

        Guid RoleValidityId { get; set; }

        byte DayOfWeek { get; set; }

        DateTime FromTime { get; set; }

        DateTime ToTime { get; set; }

        byte WeekType { get; set; }
    }
}
