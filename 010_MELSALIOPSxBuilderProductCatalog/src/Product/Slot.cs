/*
 * Describes one rack position: its index, its bus and Ethernet support, and the module package
 * assigned to it.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    using MELSALIO.PSxBuilder.Interface.Plant;
    using MELSALIO.PSxBuilder.Interface.Product;


    public class Slot : ISlot
    {
        public int Position { get; set; }

        public bool SupportsBusX { get; set; }

        public bool SupportsEthernet { get; set; }

        public IModulePackage AssociatedModule { get; set; }
    }
}
