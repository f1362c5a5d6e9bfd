using System.Runtime.InteropServices;
using OEMFDTContainer.Runtime;

namespace Zallanex.Electric.Unity
{
    /// <summary>
    /// Unity User Information interface
    /// This class represents a COM/.NET-visible copy of the
    /// IUserInformation interface, primarily for implementing
    /// the interfaces required by Zallanex.Electric.Unity
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("22F3002D-BB5F-4e9e-B78B-80F17C089D77")]
    public interface IUnityUserInformationWrapper
    {
        /// <summary>
        /// Explicit Dispose for COM clients, which cannot reach IDisposable.
        /// </summary>
        void Dispose();
        int CultureLCID { get; set; }
        string UserName { get; set; }
        string SessionInfo { get; set; }
        string MachineInfo { get; set; }
        UnityUserRoleEnum UserRole { get; set; }
        /// <summary>
        /// Write-only; callers use GetValidOperationPhase to learn a phase supported by the given
        /// FDT version.
        /// </summary>
        UnityOperationPhaseEnum OperationPhase { set; }
        UnityOperationPhaseEnum GetValidOperationPhase(IUnityFdtVersionWrapper unityfdtversion);        
    }
}
