/*
 * A versioned list of discount entries, plus a settable FileOriginalPath string.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model
{
  public interface IDiscountListDataModel : IDataModel
  {
    IEnumerable<IDiscountItemDataModel> Discounts { get; set; }
    string FileOriginalPath { get; set; }
  }
}
