/*
 * A named strategy that can be enumerated as a sequence of scopes.
 */
namespace ALVATRO.Framework.Parameters.DomainModel
{
    using System.Collections.Generic;

    public interface IScopePriorityStrategy : IEnumerable<ScopeBase>
    {
        string Name { get; set; }
    }
}
