/*
 * A data model holding the price entries as an enumerable.
 */
using System.Collections.Generic;

namespace MELSALIO.Common.Interface.Model
{
    public interface IPriceListDataModel : IDataModel
    {
        IEnumerable<IPriceItemDataModel> Prices { get; set; }
    }
}
