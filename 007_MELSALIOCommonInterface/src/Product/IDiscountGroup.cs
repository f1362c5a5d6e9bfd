/*
 * A tree of discount groups identified by code. Children can be added and deleted, and Match looks
 * a group up from a partial code.
 */
using System.Collections.Generic;

namespace MELSALIO.Common.Interface.Product
{
    public interface IDiscountGroup
    {
        string Code { get; }

        string Name { get; set; }

        int Discount { get; set; }

        bool IsDiscountDefined { get; } // No discount => Discount=0

        IEnumerable<IDiscountGroup> Children { get; }

        IDiscountGroup Add(IDiscountGroup group, bool isBestMatchingGroup = false);

        void Delete(IDiscountGroup parent = null);

        IDiscountGroup Match(string partialCode);
    }
}
