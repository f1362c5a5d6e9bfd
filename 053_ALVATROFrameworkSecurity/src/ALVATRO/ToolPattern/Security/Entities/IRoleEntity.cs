namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;

    /// <summary>
    /// A role; roles compare by name.
    /// </summary>
    public interface IRoleEntity
    {
        Guid RoleId { get; }

        string Name { get; set; }

        string Description { get; set; }
    }
}
