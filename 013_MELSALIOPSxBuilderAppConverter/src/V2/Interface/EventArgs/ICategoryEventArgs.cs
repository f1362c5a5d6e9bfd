/*
 * Event arguments carrying the category configuration an event concerns, exposed by getter only.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface ICategoryEventArgs : IEventArgs
    {
        ICategoryConfiguration Category { get; }
    }

    /*************************************************/
}
