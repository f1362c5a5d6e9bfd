/*
 * Holds one drop of a bus, with Type, Num, AreaName and UseRuggedizedHardware as XML attributes.
 * Its racks and product items are kept as interface-typed lists and exposed to XmlSerializer as
 * Rack and ProductList element arrays of the concrete types. Each array setter builds a new list
 * from the parsed elements, so null input gives an empty list rather than null.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using System.Linq;
using System.Xml.Serialization;


namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    [System.SerializableAttribute]
    [XmlType(AnonymousType = true)]
    public class Conf_Drop : IConfDrop, ILocalizedItem
    {
        private List<IConfRack> _RackList;
        private List<IItemWithConfAccessory> _ProductList;
        private string typeField;
        private string numField;
        private string areaNameField;
        private bool useRuggedizedHardwareField;

        public Conf_Drop()
        {
            _RackList = new List<IConfRack>();
            _ProductList = new List<IItemWithConfAccessory>();
        }

        [XmlIgnore]
        public List<IConfRack> Rack
        {
            get { return _RackList; }
            set { _RackList = value; }
        }

        [XmlElement(ElementName = "Rack")]
        public Conf_Rack[] RackSerialized
        {
            // A rack that is not a Conf_Rack makes this cast throw while the drop is being
            // written.
            get { return _RackList.Cast<Conf_Rack>( ).ToArray( ); }
            set { _RackList = value == null ? new List<IConfRack>( ) : new List<IConfRack>( value.Cast<IConfRack>( ) ); }
        }

        [XmlAttribute()]
        public string Type
        {
            get => typeField;
            set => typeField = value;
        }

        [XmlAttribute()]
        public string Num
        {
            get => numField;
            set => numField = value;
        }

        [XmlAttribute()]
        public string AreaName
        {
            get => areaNameField;
            set => areaNameField = value;
        }

        [XmlAttribute()]
        public bool UseRuggedizedHardware
        {
            // An attribute missing from the file leaves this false, the default for bool.
            get => useRuggedizedHardwareField;
            set => useRuggedizedHardwareField = value;
        }

        [XmlIgnore()]
        public List<IItemWithConfAccessory> ProductList
        {
            get { return _ProductList; }
            set { _ProductList = value; }
        }

        [XmlElement("ProductList")]
        public Conf_Item_With_Accessory[] ProductListSerialized
        {
            // Every entry must be a Conf_Item_With_Accessory and the list must not be null, or
            // writing the drop throws.
            get { return _ProductList.Cast<Conf_Item_With_Accessory>( ).ToArray( ); }
            set { _ProductList = value == null ? new List<IItemWithConfAccessory>( ) : new List<IItemWithConfAccessory>( value.Cast<IItemWithConfAccessory>( ) ); }
        }
    }
}
