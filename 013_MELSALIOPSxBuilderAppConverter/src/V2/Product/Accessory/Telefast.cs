/*
 * Accessory product record that adds a technology, a sub-base type, type flags, isolation and LED
 * flags, a channel count and a linked accessory to the inherited product data.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Accessory
{
    public class Telefast : Product, ITelefast
    {
        #region Properties functions

        public string Technology { get; set; }
        public string SubBaseType { get; set; }
        /// <summary>
        /// The input, output, mixed and thermocouple flags are separate booleans, so this class
        /// does not keep them mutually exclusive.
        /// </summary>
        public bool IsInputType { get; set; }
        public bool IsOutputType { get; set; }
        public bool IsMixtType { get; set; }
        public bool IsThermocoupleType { get; set; }
        public bool IsIsolated { get; set; }
        public bool HasLED { get; set; }
        /// <summary>
        /// Stays 0 until it is assigned.
        /// </summary>
        public int ChannelNumber { get; set; }
        public string LinkedAccessory { get; set; }
        public string ShortDescEN { get; set; }

        #endregion
    }
}
