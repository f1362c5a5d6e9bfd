using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/   
    public interface IOptions :  IDataModel
    {
        /// <summary>
        /// Gets or sets the default file path for the Prices
        /// </summary>
        string PricesDefaultFilePath { get; set; }

        /// <summary>
        /// Gets or sets the default file path for the discounts
        /// </summary>
        string DiscountsDefaultFilePath { get; set; }

        /// <summary>
        /// Define if the unity price musht be used in generation or only the price
        /// </summary>
        bool IsUnityUsed { get; set; }

        /// <summary>
        /// Gets or sets the profile asssociated with a pricing table.
        /// </summary>
        string AccessoryProfileSerialized { get; set; }

        /// <summary>
        /// Gets or sets the profile associated with a pricing table.
        /// </summary>
        IProfile AccessoryProfile { get; set; }

        

        /// <summary>
        /// Gets the current Author Interface identity card
        /// </summary>
        IIdentityCard Author { get; set; }
       

    }

    
}
