/*
 * Declares the dual COM interface exposing a four-part FDT version, which
 * IUnityUserInformationWrapper.GetValidOperationPhase consumes.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("4D17892B-AFAB-4c1f-9628-A3F17F74CE16")]
    public interface IUnityFdtVersionWrapper
    {
        void Dispose();
        int Major { get; }
        int Minor { get; }
        int Release { get; }
        int Build { get; }
    }
}
