/*
 * Scope subclass whose constructors pass straight through to ScopeBase, adding no members.
 */
namespace ALVATRO.Framework.Parameters.DomainModel
{
    public class ProjectScope : ScopeBase
    {
        public ProjectScope()
        { }

        public ProjectScope(string name) :
            base(name)
        { }
    }
}
