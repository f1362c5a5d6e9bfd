/*
 * Declares the dual COM environment handle passed to IUnityRuntimeFrameWrapper.Start; Dispose
 * releases it.
 */
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("40E53041-A464-430f-AED7-04431E09E57F")]
    public interface IUnityEnvironmentInterface
    {
        void Dispose();
    }
}
