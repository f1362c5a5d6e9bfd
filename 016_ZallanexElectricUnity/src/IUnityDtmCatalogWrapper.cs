/*
 * Declares the dual COM interface, returned by GetDtmCatalog, to update, stop, save or dispose a
 * catalog and detect installation changes.
 */
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("5783D5FC-74DE-4e7f-B5B2-2464F94FC587")]
    public interface IUnityDtmCatalogWrapper
    {        
        void Dispose();
        void Update();
        void StopUpdate();
        void Save();
        bool DTMInstallationChanged { get; }
    }
}
