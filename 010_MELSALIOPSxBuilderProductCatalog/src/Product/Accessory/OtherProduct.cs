/*
 * Product kind holding three support flags, for M340, M580 and STB, plus an English short
 * description; all are plain settable properties with no logic.
 */
using MELSALIO.PSxBuilder.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Accessory
{
    public class OtherProduct : Product, IOtherProduct
    {
        #region IOtherProduct Members

        public bool SupportsM340 { get; set; }
    
        public bool SupportsM580 { get; set; }

        public bool SupportsSTB { get; set; }
        
        /// <summary>
        /// ShortDescEN
        /// </summary>
        public string ShortDescEN {get; set;}


        #endregion

    }
}
