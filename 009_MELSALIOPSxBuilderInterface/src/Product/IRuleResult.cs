/*
 * The outcome of a rule: a flag, the matching products, the filter used and attachments keyed by
 * name; Copy returns another IRuleResult.
 */
using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface IRuleResult
    {
        bool Result { get; set; }

        List<IDynamicPropertyList> ProductList { get; set; }

        IUserFilter Filter { get; set; }

        Dictionary<string, object> Attachements { get; set; }

        IRuleResult Copy();
    }
}
