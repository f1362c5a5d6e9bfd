/*
 * A scope whose value id is built directly from whatever contexts the caller passes, with no
 * default substituted.
 */
namespace ALVATRO.Framework.Parameters.DomainModel
{
    using ALVATRO.ToolPattern.Parameters.Contexts;
    using ALVATRO.Framework.Parameters.Contexts;

    public class UserProfileScope : ScopeBase
    {
        public UserProfileScope() { }
        
        public UserProfileScope(string name) : base(name) { }

        public override ValueId CreateValueId(IParameterContext[] parameterContexts)
        {
            // A null array is passed through unchanged, unlike UserScope, which substitutes a user
            // context.
            return new ValueId(parameterContexts);
        }
    }
}
