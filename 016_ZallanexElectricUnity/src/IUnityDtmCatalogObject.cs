/*
 * Declares the dual COM interface through which a client attaches or detaches an
 * IUnityDtmCatalogEventsWrapper sink for DTM catalog notifications.
 */
using System.Runtime.InteropServices;
using OEMFDTContainer.Runtime;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("F825069F-ACE9-4e73-B1A5-5E9B46F0F57C")]
    public interface IUnityDtmCatalogObject
    {
        void RegisterForDtmCatalogEvents(IUnityDtmCatalogEventsWrapper client);
        void UnregisterFromDtmCatalogEvents(IUnityDtmCatalogEventsWrapper client);
    }
}
