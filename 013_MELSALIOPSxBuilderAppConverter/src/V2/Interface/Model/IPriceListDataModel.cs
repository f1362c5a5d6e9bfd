/*
 * A versioned data model holding a settable sequence of price entries.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model
{
    public interface IPriceListDataModel : IDataModel
    {
        IEnumerable<IPriceItemDataModel> Prices { get; set; }
    }
}
