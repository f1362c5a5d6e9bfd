/*
 * Holds a Telefast accessory's data on top of Product: technology, sub-base type, channel number,
 * linked accessory, an English short description and a set of independent capability flags.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product.Accessory
{
    public class Telefast : Product , ITelefast
    {
        #region Interface implementation (thanx to Visual studio)
        public string Technology { get; set; }
        public string SubBaseType { get; set; }
        /// <summary>
        /// Input, output and mixt are separate booleans, and nothing in this class keeps them
        /// consistent with one another.
        /// </summary>
        public bool IsInputType { get; set; }
        public bool IsOutputType { get; set; }
        public bool IsMixtType { get; set; }
        public bool IsThermocoupleType { get; set; }
        public bool IsIsolated { get; set; }
        public bool HasLED { get; set; }
        public int ChannelNumber { get; set; }
        public string LinkedAccessory { get; set; }
        public string ShortDescEN { get; set; }
        #endregion
    }
}
