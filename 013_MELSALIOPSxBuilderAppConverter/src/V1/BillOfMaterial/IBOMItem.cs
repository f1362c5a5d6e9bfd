/*
 * Adds settable pricing data to IItem for a bill-of-material entry: a discount rate, a unit price
 * and a topologic address.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial
{
  public interface IBOMItem : IItem
  {
    double DiscountRate
    {
      get;
      set;
    }

    double UnitPrice
    {
      get;
      set;
    }

    string TopologicAddress
    {
      get;
      set;
    }
  }
}
