namespace ALVATRO.ToolPattern.Security.Entities
{
    using System;

    /// <summary>
    /// A security scope, which may sit under a parent scope.
    /// </summary>
    public interface IScopeEntity
    {
        Guid ScopeId { get; }

        Guid? ParentScopeId { get; }

        string Name { get; set; }

        string Description { get; set; }

        Guid ScopeTypeId { get; set; }

        string ScopeTypeName { get; set; }
    }
}
