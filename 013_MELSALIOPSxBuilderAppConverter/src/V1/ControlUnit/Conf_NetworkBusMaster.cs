/*
 * Describes a bus master module. Its bus, drop, rack, position, module reference and area are XML
 * attributes, and read-only properties build display strings from them. XmlInclude lets
 * XmlSerializer write and read the gateway subclass through this type.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
	using Interface.Plant.Enum;
	using Interface.Plant.Legacy;
    using System;


    [System.SerializableAttribute()]
	[System.Xml.Serialization.XmlInclude(typeof(Conf_NetworkGatewayBusMaster))] 
	public class Conf_NetworkBusMaster : IConfNetworkBusMaster {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Bus { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Drop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Rack { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ModuleReference { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string AreaName { get; set; }

		[System.Xml.Serialization.XmlIgnore()]
		public string DisplayAreaName { get { return AreaName; } }

        [System.Xml.Serialization.XmlIgnore]
        public string ModuleLocation {
            get {
                // A null AreaName formats as empty text with no dot, so "A" with "M" gives "A.M",
                // null with "M" gives "M", and an empty AreaName gives ".M".
                return String.Format("{0}{1}{2}", AreaName, AreaName != null ? "." : null, ModuleReference);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string DisplayModuleName {
            get {
                // A Pos that is not an integer leaves posUp at 0. The position is printed
                // one-based: area "A", bus "B", empty drop, rack "R", Pos "2" and reference "M"
                // give "A.B.R.3.M". An empty Pos still prints 1, with no dot after it.
                int posUp; int.TryParse(Pos, out posUp);
                return String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", AreaName, !string.IsNullOrEmpty(AreaName) ? "." : string.Empty,
                    Bus,
                    !string.IsNullOrEmpty(Bus) ? "." : string.Empty, Drop, !string.IsNullOrEmpty(Drop) ? "." : string.Empty,
                    Rack, !string.IsNullOrEmpty(Rack) ? "." : string.Empty, posUp + 1, !string.IsNullOrEmpty(Pos) ? "." : string.Empty,
                    !string.IsNullOrEmpty(ModuleReference) ? ModuleReference : string.Empty);
            }
            // Assignments are discarded; the value is always computed from the other properties.
            set { }
        }

		public Conf_NetworkBusMaster() : this(true) {
		}

		public Conf_NetworkBusMaster(bool addToDico = true) {
		}

		public BusTypeEnum BusType { get; set; }
	}
}
