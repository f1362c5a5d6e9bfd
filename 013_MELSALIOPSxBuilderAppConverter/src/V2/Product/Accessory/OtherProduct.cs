/*
 * Product subtype for miscellaneous accessories that adds platform-support flags and an English
 * short description to the inherited product data.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Accessory
{
    public class OtherProduct : Product, IOtherProduct
    {
        #region Properties functions

        /// <summary>
        /// Each support flag is independent, so several may be true together.
        /// </summary>
        public bool SupportsM340 { get; set; }
        public bool SupportsM580 { get; set; }
        public bool SupportsSTB { get; set; }
        public string ShortDescEN { get; set; }

        #endregion

    }
}
