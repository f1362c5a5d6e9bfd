/*
 * Event arguments that carry, read-only, the category configuration an event concerns.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.Common.Interface.EventArgs;

namespace MELSALIO.PSxBuilder.Interface
{
    public interface ICategoryEventArgs : IEventArgs
    {
        ICategoryConfiguration Category { get; }
    }
}
