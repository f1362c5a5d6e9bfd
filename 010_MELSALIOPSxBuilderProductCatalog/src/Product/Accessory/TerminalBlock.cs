/*
 * Terminal block product adding a pin count, an STB support flag and an English short description
 * to the Product base, without logic.
 */
using MELSALIO.PSxBuilder.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Accessory
{
    public class TerminalBlock : Product, ITerminalBlock
    {
        #region ITerminalBlock Members

        public int PinNumber { get; set; }

       
        public bool SupportsSTB { get; set; }
        /// <summary>
        /// ShortDescEN
        /// </summary>
        public string ShortDescEN {get; set;}

        #endregion

    }
}
