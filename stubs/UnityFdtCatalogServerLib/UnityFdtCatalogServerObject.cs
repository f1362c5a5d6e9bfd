// Stand-in for Unity Pro's UnityFdtCatalogServerLib.UnityFdtCatalogServerObject (COM interop): the DTM catalog
// server of a Unity Pro installation. The driver creates it from its registered class id
// (DB618151-E2F4-41DA-9CAA-65A4954C8BC4); without Unity Pro no class is registered under that id, so the
// creation fails and the driver reports its catalog update failure. Only the interface is declared.
using System.Runtime.InteropServices;
using Zallanex.Electric.Unity;

namespace UnityFdtCatalogServerLib
{
    [Guid("DB618151-E2F4-41DA-9CAA-65A4954C8BC4")]
    public interface UnityFdtCatalogServerObject
    {
        /// <summary>Opens the catalog file with the FDT schemas; log messages and catalog events go to the listeners.</summary>
        void InitializeServer(int lcid, string catalogPath, string schemasPath, IUnityLogEventListenerWrapper logListener, IUnityDtmCatalogEventsWrapper catalogEvents);

        /// <summary>Starts the catalog update; its end is reported by the Updated event.</summary>
        void Update();

        void Save();

        void Dispose();

        bool DTMInstallationChanged { get; }
    }
}
