/*
 * Event arguments carrying the product an event concerns, exposed by getter only.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IProductEventArgs : IEventArgs
    {
        IProduct Product { get; }
    }

    /*************************************************/
}
