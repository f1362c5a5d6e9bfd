/*
 * Event arguments carrying the area configuration an event concerns, exposed by getter only.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IAreaConfigurationEventArgs : IEventArgs
    {
        IAreaConfiguration Area { get; }
    }

    /*************************************************/
}
