/*
 * Specializes the bus master for gateways by setting BusType to Gateway at construction and adding
 * a persisted BusName attribute.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// V2
    /// </summary>
    [Serializable]
    public class Conf_NetworkGatewayBusMaster : Conf_NetworkBusMaster, IConfNetworkGatewayBusMaster
    {
        #region Constructors

        public Conf_NetworkGatewayBusMaster()
            : this(true) { }

        /// <summary>
        /// The bus type is fixed here so every gateway reports Gateway regardless of
        /// caller.
        /// </summary>
        public Conf_NetworkGatewayBusMaster(bool addToDico = true)
            : base(addToDico)
        {
            BusType = BusTypeEnum.Gateway;
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public new string DisplayAreaName
        {
            get
            {
                // This hides the base property rather than overriding it, so a caller holding a
                // Conf_NetworkBusMaster reference still gets AreaName without the suffix, while
                // here "North" becomes "North:Gateway".
                return AreaName + ":Gateway";
            }
        }

        [XmlAttribute]
        public string BusName { get; set; }

        #endregion
    }
}
