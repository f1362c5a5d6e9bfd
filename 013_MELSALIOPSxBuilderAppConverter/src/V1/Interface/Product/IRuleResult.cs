namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using System.Collections.Generic;

    /// <summary>
    /// Returned by the product database engine, contains the relevant products, and if required, the criteria to pick a product
    /// </summary>
    public interface IRuleResult
    {
        /// <summary>
        /// Result reports whether the request succeeded.
        /// </summary>
        bool Result { get; set; }

        /// <summary>
        /// Matching products for the request.
        /// </summary>
        List<IScopedObject> ProductList { get; set; }

        /// <summary>
        /// Every criteria that the user must alter to either pick a product or complete the request
        /// </summary>
        List<ICategory> CriteriaList { get; set; }

        /// <summary>
        /// Anything else to send back to the client
        /// </summary>
        Dictionary<string, object> Attachements { get; set; }
    }
}
