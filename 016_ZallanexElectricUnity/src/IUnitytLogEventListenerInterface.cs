/*
 * Declares the dual COM log-listener handle passed to runtime frame Start and GetDtmCatalog;
 * Dispose releases it.
 */
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("069EC30F-F5E7-4fe5-B3FA-ADB09072720C")]
    public interface IUnitytLogEventListenerInterface
    {
        void Dispose();
    }
}
