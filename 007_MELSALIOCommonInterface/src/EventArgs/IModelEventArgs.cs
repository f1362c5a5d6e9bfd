/*
 * Event arguments carrying an IDataModel instance, readable and settable.
 */
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.Common.Interface.EventArgs
{
    public interface IModelEventArgs : IEventArgs
    {
        IDataModel Data { get; set; }
    }
}
