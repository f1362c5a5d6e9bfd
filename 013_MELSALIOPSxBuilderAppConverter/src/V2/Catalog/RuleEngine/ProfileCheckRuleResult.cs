/*
 * Holds a profile-check rule outcome and adds ErrorList, which groups strings by
 * CatalogErrorTypeListEnum value, to the outcome, product list, attachments and filter properties.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine
{
    public  class ProfileCheckRuleResult:IRuleResult 
    {
        public bool Result { get; set ; }
        public List<IDynamicPropertyList> ProductList { get; set; }
        public Dictionary<CatalogErrorTypeListEnum, List<string>> ErrorList { get; set; }
        public Dictionary<string, object> Attachements { get; set; }

        public IUserFilter Filter { get; set; }
    }
}
