/*
 * Describes one network bus master module by its bus, drop, rack and position strings plus a
 * module reference and area, all stored as XML attributes. The read-only DisplayAreaName,
 * ModuleLocation and DisplayModuleName are built from those strings and are not persisted.
 * DisplayModuleName checks the runtime type, so a Conf_NetworkGatewayBusMaster, declared as an
 * included subtype, is rendered without a position.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// V2
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Conf_NetworkGatewayBusMaster))]
    public class Conf_NetworkBusMaster : IConfNetworkBusMaster
    {
        #region Constructors

        public Conf_NetworkBusMaster()
            : this(true) { }

        public Conf_NetworkBusMaster(bool addToDico = true)
        {

        }

        #endregion

        #region Properties

        [XmlAttribute]
        public string Bus { get; set; }

        [XmlAttribute]
        public string Drop { get; set; }

        [XmlAttribute]
        public string Rack { get; set; }

        [XmlAttribute]
        public string Pos { get; set; }

        [XmlAttribute]
        public string ModuleReference { get; set; }

        [XmlAttribute]
        public string AreaName { get; set; }

        [XmlIgnore]
        public string DisplayAreaName
        {
            get
            {
                return AreaName;
            }
        }

        [XmlIgnore]
        public string ModuleLocation
        {
            get
            {
                // A null AreaName drops the separator because string.Format writes a null argument
                // as empty: AreaName "Island1" with ModuleReference "M1" gives "Island1.M1", and a
                // null AreaName gives "M1".
                return string.Format("{0}{1}{2}", this.AreaName, this.AreaName != null ? "." : null, this.ModuleReference);
            }
        }

        [XmlIgnore]
        public string DisplayModuleName
        {
            get
            {
                int intPos = 0;
                // A null or non-numeric Pos leaves intPos at 0, so the shown position becomes 1.
                int.TryParse(Pos, out intPos);
                string ret = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}",
                            (this.AreaName),
                            (!string.IsNullOrEmpty(this.AreaName) ? "." : string.Empty),
                            (this.Bus),
                            (!string.IsNullOrEmpty(this.Bus) ? "." : string.Empty),
                            (this.Drop),
                            (!string.IsNullOrEmpty(this.Drop) ? "." : string.Empty),
                            (this.Rack),
                            (!string.IsNullOrEmpty(this.Rack) ? "." : string.Empty)
                            );
                // The position is written one-based and only for non-gateway masters: Area "A",
                // Bus "B", Drop "2", Rack "0", Pos "3" and ModuleReference "M" give "A.B.2.0.4.M",
                // while a gateway with the same values gives "A.B.2.0.M".
                if (!(this is Conf_NetworkGatewayBusMaster))
                {
                    ret = string.Format("{0}{1}{2}", ret, (intPos + 1),
                        (!string.IsNullOrEmpty(this.Pos) ? "." : string.Empty));
                }
                ret = string.Format("{0}{1}", ret,
                    (!string.IsNullOrEmpty(this.ModuleReference) ? this.ModuleReference : string.Empty));

                return ret;
            }
            set
            {
            }
        }

        public BusTypeEnum BusType { get; set; }

        #endregion
    }
}
