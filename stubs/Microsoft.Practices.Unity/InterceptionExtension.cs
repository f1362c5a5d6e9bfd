// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project.
// 060's src/Aspects/StandardPolicy.cs has "using Microsoft.Practices.Unity.InterceptionExtension;"
// but uses no type from it (PolicyBase and IInterceptor are 060's own). This internal type only
// makes the namespace exist.
namespace Microsoft.Practices.Unity.InterceptionExtension
{
    internal static class NamespacePlaceholder
    {
    }
}
