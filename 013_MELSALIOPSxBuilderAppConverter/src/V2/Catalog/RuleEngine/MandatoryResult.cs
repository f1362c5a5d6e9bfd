/*
 * Holds a rule outcome and adds NotRespectedRules, a list of rule strings, to the outcome, product
 * list, attachments and filter properties.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine
{
    public class MandatoryResult:IRuleResult 
    {
        public bool Result { get; set; }
        public List<IDynamicPropertyList> ProductList { get; set; }
        public List<String> NotRespectedRules { get; set; }
        public Dictionary<string,object> Attachements { get; set; }

        public IUserFilter Filter { get; set; }
    }
}
