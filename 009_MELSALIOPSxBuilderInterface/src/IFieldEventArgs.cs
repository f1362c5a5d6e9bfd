/*
 * Event arguments that carry, read-only, the field configuration model an event concerns.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.Common.Interface.EventArgs;

namespace MELSALIO.PSxBuilder.Interface
{
    public interface IFieldEventArgs : IEventArgs
    {
        IFieldConfigurationModel Field { get; }
    }
}
