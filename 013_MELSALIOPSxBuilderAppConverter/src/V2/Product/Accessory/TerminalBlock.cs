/*
 * Accessory product record that adds a pin count, a support flag and an English short description
 * to the inherited product data.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Accessory
{
    public class TerminalBlock : Product, ITerminalBlock
    {
        #region Properties functions

        /// <summary>
        /// Stays 0 until it is assigned.
        /// </summary>
        public int PinNumber { get; set; }
        public bool SupportsSTB { get; set; }
        public string ShortDescEN { get; set; }

        #endregion
    }
}
