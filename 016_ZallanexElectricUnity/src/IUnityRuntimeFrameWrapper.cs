/*
 * Declares the dual COM interface over one runtime frame: call Start with environment, user and
 * log objects, then request DTM catalogs.
 */
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("0B3BFBAB-DCAF-4d99-8D0D-D6CE403C1D71")]
    public interface IUnityRuntimeFrameWrapper
    {
        void Dispose(bool bforce);
        void Start(IUnityEnvironmentInterface environment, IUnityUserInformationInstance userInfo, IUnitytLogEventListenerInterface logEventListener);
        /// <summary>
        /// Any failure, including an unknown access mode, is rethrown as ApplicationException with
        /// the original as its inner exception.
        /// </summary>
        IUnityDtmCatalogWrapper GetDtmCatalog(UnityDataAccessModeEnum requestedAccessMode, IUnityUserInformationInstance userInfo, IUnitytLogEventListenerInterface logEventListener);
    }
}
