/*
 * Supplies a user-name parameter context. One constructor seeds the base with the process's
 * environment user name and keeps a security manager; the other takes a user name directly.
 */
namespace ALVATRO.Framework.Parameters.Contexts
{
    using ALVATRO.ToolPattern.Security;
    using ALVATRO.ToolPattern.Parameters.Contexts;

    public class UserContext : ParameterContextBase
    {
        private readonly ISecurityManager securityManager;

        public UserContext(ISecurityManager securityManager)
            : base(System.Environment.UserName)
        {
            this.securityManager = securityManager;
        }

        public UserContext(string userName)
            : base(userName) { }

        protected override string BuildContext()
        {
            // A present security manager that reports an authenticated user overrides the base
            // name. Otherwise the base class result is used.
            if (securityManager != null && securityManager.IsAuthenticated)
            {
                return securityManager.UserName;
            }
            
            return base.BuildContext();
        }
    }
}
