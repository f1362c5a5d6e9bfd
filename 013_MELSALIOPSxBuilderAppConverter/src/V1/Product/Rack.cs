/*
 * Holds the catalog data of a rack product as a serializable record that extends Product and
 * implements IRack. Every property is a plain get/set over its own field. There is no validation,
 * defaulting or link between values, so whoever fills the object must keep values such as the slot
 * count and the bus X slots consistent. The four string constants name bus frame kinds, and
 * nothing in this class reads them.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    [System.Serializable]
    public class Rack : MELSALIO.PSxBuilder.AppConverter.V1.Product.Product, MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IRack
    {

        /// <summary>
        /// trame de bus local principale
        /// </summary>
        public const string LOCAL_MAIN = "LocalMain";

        /// <summary>
        /// trame de bus local extension
        /// </summary>
        public const string LOCAL_EXTENDED = "LocalExtended";

        /// <summary>
        /// Racks de la trame de bus principale de racks
        /// </summary>
        public const string REMOTE_MAIN = "RemoteMain";

        /// <summary>
        /// Racks de la trame de bas de racks de l'extension
        /// </summary>
        public const string REMOTE_EXTENDED = "RemoteExtended";

        private string _version;

        private bool _bIEthernetRack;

        private bool _bSupportsM340;

        private bool _bSupportsM580;

        /// <summary>
        /// The array is stored and returned by reference, not copied, so a caller that edits the
        /// returned array changes this rack; it stays null until a value is assigned.
        /// </summary>
        private string[] _strBusXOnlySlots;

        /// <summary>
        /// There is no range check: zero or negative values are kept as given, and nothing here
        /// ties this count to the length of BusXOnlySlots.
        /// </summary>
        private int _iSlotNumber;

        /// <summary>
        /// The current limits come in two pairs: 3.3 V and 24 V for ordinary use, and the same two
        /// for use as an extended rack. This class keeps all four separately, never chooses between
        /// them, and each is 0 until set.
        /// </summary>
        private int _iMaxCurrent_3_3V;

        private int _iMaxCurrent_24V;

        private int _iMaxCurrentAsExtended_3_3V;

        private int _iMaxCurrentAsExtended_24V;

        private string _unityV8_10_Reference;

        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }


        public bool IsEthernetRack
        {
            get
            {
                return _bIEthernetRack;
            }
            set
            {
                _bIEthernetRack = value;
            }
        }

        public bool SupportsM340
        {
            get
            {
                return _bSupportsM340;
            }
            set
            {
                _bSupportsM340 = value;
            }
        }

        public bool SupportsM580
        {
            get
            {
                return _bSupportsM580;
            }
            set
            {
                _bSupportsM580 = value;
            }
        }

        public string[] BusXOnlySlots
        {
            get
            {
                return _strBusXOnlySlots;
            }
            set
            {
                _strBusXOnlySlots = value;
            }
        }

        public int SlotNumber
        {
            get
            {
                return _iSlotNumber;
            }
            set
            {
                _iSlotNumber = value;
            }
        }

        public int MaxCurrent_3_3V
        {
            get
            {
                return _iMaxCurrent_3_3V;
            }
            set
            {
                _iMaxCurrent_3_3V = value;
            }
        }

        public int MaxCurrent_24V
        {
            get
            {
                return _iMaxCurrent_24V;
            }
            set
            {
                _iMaxCurrent_24V = value;
            }
        }

        public int MaxCurrentAsExtended_3_3V
        {
            get
            {
                return _iMaxCurrentAsExtended_3_3V;
            }
            set
            {
                _iMaxCurrentAsExtended_3_3V = value;
            }
        }

        public int MaxCurrentAsExtended_24V
        {
            get
            {
                return _iMaxCurrentAsExtended_24V;
            }
            set
            {
                _iMaxCurrentAsExtended_24V = value;
            }
        }

        public string UnityV8_10Reference
        {
            get
            {
                return _unityV8_10_Reference;
            }
            set
            {
                _unityV8_10_Reference = value;
            }
        }

        /// <summary>
        /// Unlike the other members, this is an auto-property with no named field; it is null until
        /// set.
        /// </summary>
        public string ShortDescEN
        {
            get; set;
        }

    }
}
