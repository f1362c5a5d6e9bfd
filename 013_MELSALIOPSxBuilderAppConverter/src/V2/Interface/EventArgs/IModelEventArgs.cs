/*
 * Event arguments carrying a data model as a settable IDataModel, so handlers may replace it.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IModelEventArgs : IEventArgs
    {
        IDataModel Data { get; set; }
    }

    /*************************************************/
}
