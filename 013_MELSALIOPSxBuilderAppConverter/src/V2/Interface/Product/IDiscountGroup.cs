/*
 * A tree of discount groups, each with a get-only code, a name, a discount and child groups. Add
 * returns a group and can mark a best match, Delete takes an optional parent, and Match takes a
 * partial code.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IDiscountGroup
  {
    string Code { get; }
    string Name { get; set; }
    int Discount { get; set; }
    bool IsDiscountDefined { get; }
    IEnumerable<IDiscountGroup> Children { get; }

    IDiscountGroup Add(IDiscountGroup group, bool isBestMatchingGroup = false);
    void Delete(IDiscountGroup parent = null);
    IDiscountGroup Match(string partialCode);
  }
}
