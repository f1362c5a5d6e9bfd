/*
 * Event arguments that carry, read-only, the product an event concerns.
 */
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface
{
    public interface IProductEventArgs: IEventArgs
    {
         IProduct Product { get; }
    }
}
