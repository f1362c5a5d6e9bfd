using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    /// <summary>
    /// The environment a COM client hands to the container wrapper; the wrapper only keeps it and releases
    /// it, so it declares no members.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("6C467AB6-E4BD-43C5-9E7E-FD2A5462A025")]
    public interface IUnityEnvironmentWrapper
    {
    }
}
