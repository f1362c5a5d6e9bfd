/*
 * Carries one product as event data; the constructor stores it and Product exposes it, settable
 * only inside the class.
 */
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface;

namespace MELSALIO.PSxBuilder.ProductCatalog
{
    public class ProductEventArgs : IProductEventArgs
    {
        public ProductEventArgs(IProduct product)
        {
            this.Product = product;
        }

        public IProduct Product { get; private set; }
    }
}
