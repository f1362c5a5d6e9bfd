/*
 * Telefast product record with technology, sub-base type, signal direction flags, isolation, LED,
 * channel count, a linked accessory string and an English short description, all plain settable
 * properties.
 */
using MELSALIO.PSxBuilder.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Accessory
{
    public class Telefast : Product, ITelefast
    {
        #region ITelefast Members

        public string Technology { get; set; }

        public string SubBaseType { get; set; }
    
        /// <summary>
        /// Telefast support a input signal
        /// </summary>
        public bool IsInputType { get; set; }

        public bool IsOutputType { get; set; }

        /// <summary>
        /// The input, output and mixt flags are independent booleans, so nothing here stops more
        /// than one of them being true.
        /// </summary>
        public bool IsMixtType { get; set; }

        public bool IsThermocoupleType { get; set; }

        public bool IsIsolated { get; set; }

        public bool HasLED { get; set; }

        public int ChannelNumber { get; set; }

        public string LinkedAccessory { get; set; }
        
        /// <summary>
        /// ShortDescEN
        /// </summary>
        public string ShortDescEN {get; set;}

        #endregion

    }
}
