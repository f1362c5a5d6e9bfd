/*
 * Describes a rack product as a serializable object that extends Product and implements IRack. Its
 * string constants name rack roles and a capability, and its properties hold slot count, supported
 * families, slot restrictions and current limits.
 */
#region using


using Convert = System.Convert;

#endregion

namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    #region using

    using Interface.Product;
    using System;

    #endregion

    [Serializable]
    public class Rack : Product, IRack
    {
        #region Fields

        public const string LOCAL_EXTENDED = "LocalExtended";

        public const string REMOTE_MAIN = "RemoteMain";

        public const string REMOTE_EXTENDED = "RemoteExtended";

        public const string SUPPORTS_DUAL_POWER_SUPPLY = "SupportsDualPowerSupply";

        #endregion

        #region Properties

        public string Version { get; set; }

        public bool IsEthernetRack { get; set; }

        public bool SupportsM340 { get; set; }

        public bool SupportsM580 { get; set; }

        /// <summary>
        /// Stays null until it is set, because the property has no initializer.
        /// </summary>
        public string[] BusXOnlySlots { get; set; }

        public int SlotNumber { get; set; }

        public int MaxCurrent_3_3V { get; set; }

        public int MaxCurrent_24V { get; set; }

        /// <summary>
        /// Kept apart from MaxCurrent_3_3V so that a rack can carry a second limit for use as an
        /// extended rack.
        /// </summary>
        public int MaxCurrentAsExtended_3_3V { get; set; }

        public int MaxCurrentAsExtended_24V { get; set; }

        public string UnityV8_10Reference { get; set; }

        public string ShortDescEN { get; set; }
        #endregion
    }
}
