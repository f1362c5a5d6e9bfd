/*
 * Event arguments carrying the field configuration model an event concerns, exposed by getter
 * only.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IFieldEventArgs : IEventArgs
    {
        IFieldConfigurationModel Field { get; }
    }

    /*************************************************/
}
