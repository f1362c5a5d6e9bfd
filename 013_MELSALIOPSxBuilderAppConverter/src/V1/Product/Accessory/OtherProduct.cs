using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product.Accessory
{
    /// <summary>
    /// Cabinet or Any Products in the Sheet 'Other Pro'
    /// </summary>
    public class OtherProduct : Product , IOtherProduct
    {
        #region Interface implementation (thanx to Visual studio)
        /// <summary>
        /// Flags record which platforms this item can be used with; more than one may be set.
        /// </summary>
        public bool SupportsM340 { get; set; }
        public bool SupportsM580 { get; set; }
        public bool SupportsSTB { get; set; }
        public string ShortDescEN { get; set; }
        #endregion
    }
}
