/*
 * A rack position with BusX and Ethernet support flags and the module package placed in it.
 */
using MELSALIO.PSxBuilder.Interface.Plant;

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface ISlot
    {
        int Position { get; set; }

        bool SupportsBusX { get; set; }

        bool SupportsEthernet { get; set; }

        IModulePackage AssociatedModule { get; set; }
    }
}
