/*
 * Enumerates a named strategy's scopes in the order of the list it was built with, so the first
 * scope yielded is the one that list puts first.
 */
namespace ALVATRO.Framework.Parameters.DomainModel
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// A named list of scopes, most specific first.
    /// </summary>
    public class ScopePriorityStrategy : IScopePriorityStrategy
    {
        private readonly IList<ScopeBase> scopes;

        public ScopePriorityStrategy(string name, IList<ScopeBase> scopes)
        {
            this.Name = name;
            // The list is kept by reference, so later changes to it show up in enumeration.
            this.scopes = scopes;
        }

        public string Name { get; set; }

        public IEnumerator<ScopeBase> GetEnumerator()
        {
            return this.scopes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
