/*
 * A data model holding a list of discounts and a file path string.
 */
using System.Collections.Generic;

namespace MELSALIO.Common.Interface.Model
{
    public interface IDiscountListDataModel : IDataModel
    {
        string FileOriginalPath { get; set; }
        IEnumerable<IDiscountItemDataModel> Discounts { get; set; }
    }
}
