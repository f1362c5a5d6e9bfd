/*
 * Event arguments that carry, read-only, the area configuration an event concerns.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.Common.Interface.EventArgs;

namespace MELSALIO.PSxBuilder.Interface
{
    public interface IAreaConfigurationEventArgs : IEventArgs
    {
        IAreaConfiguration Area { get; }
    }
}
