using System.Linq;

namespace ALVATRO.ToolPattern.Aspects
{
    /// <summary>
    /// Defines method and properties for a policy set provider.
    /// </summary>
    public interface IPolicySetProvider
    {
        /// <summary>
        /// Gets a set of the all the policies from storage.
        /// </summary>
        PolicySet GetPolicySet();
    }
}
