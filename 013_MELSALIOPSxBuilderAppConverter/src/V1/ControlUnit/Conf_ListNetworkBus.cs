/*
 * Holds the network buses of a BusList root element. Code sees them as an interface-typed list,
 * and XmlSerializer sees the same list as a concrete array of repeated NetworkBus elements. Both
 * setters turn a null into an empty list, so BusList is never null after construction or
 * assignment.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Interface.Plant.Legacy;
    using System.Linq;


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("BusList", Namespace = "", IsNullable = false)]
    public class Conf_ListNetworkBus : IConfListNetworkBus {
        private System.Collections.Generic.List<Interface.Plant.Legacy.IConfNetworkBus> _BusList;

        public Conf_ListNetworkBus() {
			_BusList = new List<IConfNetworkBus>();
        }

        [XmlIgnore]
        public System.Collections.Generic.List<IConfNetworkBus> BusList {
            get {
                return _BusList;
            }
            set {
                if (value == null) _BusList = new List<IConfNetworkBus>(); else _BusList = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NetworkBus")]
        public Conf_NetworkBus[] BusListSerialized {
            get {
				// Every entry must be a Conf_NetworkBus here, because Cast throws
				// InvalidCastException on any other IConfNetworkBus implementation.
				return _BusList.Cast<Conf_NetworkBus>().ToArray();
            }
			set {
				if (value == null) _BusList = new List<IConfNetworkBus>(); else _BusList = value.Cast<IConfNetworkBus>().ToList();
			}
        }
    }
}
