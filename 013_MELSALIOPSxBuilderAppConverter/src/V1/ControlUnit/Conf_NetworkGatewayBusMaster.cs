/*
 * A bus master for gateways whose BusType starts as ModBus and which adds a BusName attribute.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
    using Interface.Plant.Enum;
    using Interface.Plant.Legacy;
    using System.Xml.Serialization;


    [System.Serializable]
    public class Conf_NetworkGatewayBusMaster : Conf_NetworkBusMaster, IConfNetworkGatewayBusMaster, IConfNetworkBusMaster {
        public Conf_NetworkGatewayBusMaster() : this(true) { }

        public Conf_NetworkGatewayBusMaster(bool addToDico = true) : base(addToDico) {
            BusType = (BusTypeEnum.ModBus);
        }

        [XmlIgnore()]
        public new string DisplayAreaName { get { return AreaName + ":Gateway"; } }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BusName { get; set; }
    }
}
