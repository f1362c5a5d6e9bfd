/*
 * Terminal block product with a pin number, an STB support flag and its own English short
 * description, all as plain settable properties.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product.Accessory
{
    /// <summary>
    /// Terminal Blocks
    /// </summary>
    public class TerminalBlock : Product, ITerminalBlock
    {
        #region Interface implementation (thanx to Visual studio)
        public int PinNumber { get; set; }

        public bool SupportsSTB { get; set; }

        public string ShortDescEN { get; set; }

        #endregion
    }
}
