/*
 * Declares the dual COM callback interface that a client implements to receive DTM catalog
 * notifications, and that IUnityDtmCatalogObject.RegisterForDtmCatalogEvents accepts. The fixed
 * DispId values let late-bound clients dispatch each event by number.
 */
using System;
using System.Runtime.InteropServices;
using OEMFDTContainer.Runtime;

namespace Zallanex.Electric.Unity
{
    /// <summary>
    /// The fixed Guid identifies this interface to COM clients, so changing it breaks clients built
    /// against the current value.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("1B7B14E0-3768-429d-BA80-B47C0804994D")]
    public interface IUnityDtmCatalogEventsWrapper
    {
        [DispId(1)]
        void Disposed(Object sender);

        [DispId(2)]
        void Updated(Object sender, string resultMessage);

        [DispId(3)]
        void Changed(Object sender);

        [DispId(4)]
        void Progress(Object sender, ProgressEventArgs args);

        [DispId(5)]
        void BeforeUpdated(Object sender, FoundDtmDeviceTypesEventArgs args);

        [DispId(6)]
        void FoundDtm(Object sender, FoundDtmEventArgs args);

        [DispId(7)]
        void FoundDtmLoaded(Object sender, FoundDtmLoadedEventArgs args);

        [DispId(8)]
        void DtmError(Object sender, string dtmId, string message);
    }
}
