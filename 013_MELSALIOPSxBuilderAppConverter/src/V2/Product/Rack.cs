/*
 * Describes a serializable rack product. String constants name the rack's dynamic properties, and
 * auto-properties without logic carry its version, slot count, Ethernet and platform support
 * flags, bus-X-only slots, a reference string and an English short description. It also holds
 * current limits for the 3.3 V and 24 V supplies, with one pair for the main-rack case and one for
 * the extended-rack case.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using log4net;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    ///<summary>
    ///Product Rack
    ///</summary>
    [System.Serializable]
    public class Rack : Product, IRack
    {
        /// <summary>
        /// Dynamic property LocalExtended
        /// </summary>
        public const string LOCAL_EXTENDED = "LocalExtended";

        /// <summary>
        /// Dynamic property RemoteMain
        /// </summary>
        public const string REMOTE_MAIN = "RemoteMain";

        /// <summary>
        /// Dynamic property RemoteExtended
        /// </summary>
        public const string REMOTE_EXTENDED = "RemoteExtended";
        /// <summary>
        /// Dynamic property SupportsDualPowerSupply
        /// </summary>
        public const string SUPPORTS_DUAL_POWER_SUPPLY = "SupportsDualPowerSupply";

        #region IRack

        public string Version
        {
            get;
            set;
        }
        public bool IsEthernetRack
        {
            get;
            set;
        }
        public bool SupportsM340
        {
            get;
            set;
        }
        public bool SupportsM580
        {
            get;
            set;
        }
        /// <summary>
        /// Slot identifiers are kept as strings rather than ints, so any lookup against
        /// Slot.Position needs a conversion.
        /// </summary>
        public string[] BusXOnlySlots
        {
            get;
            set;
        }
        public int SlotNumber
        {
            get;
            set;
        }
        /// <summary>
        /// The numeric suffix names the supply rail: 3_3V is the 3.3 V rail.
        /// </summary>
        public int MaxCurrent_3_3V
        {
            get;
            set;
        }
        public int MaxCurrent_24V
        {
            get;
            set;
        }
        /// <summary>
        /// These limits are separate from MaxCurrent_3_3V and MaxCurrent_24V, so callers must
        /// choose the pair that matches the rack's role.
        /// </summary>
        public int MaxCurrentAsExtended_3_3V
        {
            get;
            set;
        }
        public int MaxCurrentAsExtended_24V
        {
            get;
            set;
        }
        public string UnityV8_10Reference
        {
            get;
            set;
        }
        public string ShortDescEN
        {
            get;
            set;
        }
        #endregion
    }
}
