/*
 * Plain IRuleResult holder that Engine fills from a Daisy execution; Empty is one shared instance
 * with settable properties, so a change made through one holder is seen by every other holder.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine
{
    public class RuleResult : IRuleResult
    {
        public static readonly RuleResult Empty = new RuleResult();

        public bool Result { get; set; }
        public List<IDynamicPropertyList> ProductList { get; set; }
        public Dictionary<string,object> Attachements { get; set; }

        public IUserFilter Filter { get; set; }
    }
}
