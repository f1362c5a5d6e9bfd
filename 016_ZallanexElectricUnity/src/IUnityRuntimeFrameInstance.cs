using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    /// <summary>
    /// The runtime frame object the container wrapper creates; it is used through IUnityRuntimeFrameWrapper.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("0800EF47-E48A-488E-97B5-771BBD6C0D65")]
    public interface IUnityRuntimeFrameInstance
    {
    }
}
