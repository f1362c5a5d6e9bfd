using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
    /// <summary>
    /// Contains informations relative to rule results
    /// </summary>
    public interface IRuleResult
    {
        /// <summary>
        /// Rule result. Possible values are true (rule validated - error message displayed) and false (rule not validated - error message not displayed)
        /// </summary>
        bool Result { get; set; }

        /// <summary>
        /// Compatible product list if any. Empty if no association
        /// </summary>
        List<IDynamicPropertyList> ProductList { get; set; }

        /// <summary>
        /// Selection criterias
        /// </summary>
        IUserFilter Filter { get; set; }

        /// <summary>
        /// Contains any additionnal stuff that the rule may need
        /// </summary>
        Dictionary<string, object> Attachements { get; set; }
    }
}
