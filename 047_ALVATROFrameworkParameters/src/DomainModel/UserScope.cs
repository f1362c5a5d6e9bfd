/*
 * A scope whose value id defaults to the current user when the caller supplies no contexts, and
 * otherwise wraps the supplied contexts unchanged.
 */
namespace ALVATRO.Framework.Parameters.DomainModel
{
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Parameters.Contexts;
    using ALVATRO.ToolPattern.Security;
    using ALVATRO.Framework.Parameters.Contexts;
    
    public class UserScope : ScopeBase
    {
        public UserScope() { }
        
        public UserScope(string name) : base(name) { }

        public override ValueId CreateValueId(IParameterContext[] contexts)
        {
            
            // User is by default current windows user
            if (contexts == null)
            {
                // Resolved at call time; if this is null, the UserContext falls back to its base
                // built from the environment user name.
                var usersecManager = ServiceProvider.GetService<ISecurityManager>();
                var parameterContext = new UserContext(usersecManager);
                // The single context yields a key of the form {UserContext=...} through ValueId's
                // key generation.
                contexts = new[] { parameterContext };
                return new ValueId(contexts);
            }
            
            // If contexts was set - using it
            return new ValueId(contexts);
        }
    }
}
