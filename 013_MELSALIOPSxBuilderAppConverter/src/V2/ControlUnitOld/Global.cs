using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    /// <summary>
    /// Holds the bus list, type and network bus list in the older layout.
    /// </summary>
    [System.SerializableAttribute]
    [XmlType(AnonymousType = true)]
    public class Global
    {
        private List<IConfBus> _BusList;
        private string typeField;
        private Conf_ListNetworkBus busListField;

        public Global()
        {
            _BusList = new List<IConfBus>();
        }

        /// <summary>
        /// Interface-typed list for code; XML goes through BusSerialized, since XmlSerializer
        /// cannot create interface instances.
        /// </summary>
        [XmlIgnore]
        public List<IConfBus> Bus
        {
            get { return _BusList; }
            set { _BusList = value; }
        }

        [XmlElement(ElementName = "Bus")]
        public Conf_Bus[] BusSerialized
        {
            // Every bus in the list must be a Conf_Bus, or serializing throws an
            // InvalidCastException.
            get { return _BusList.Cast<Conf_Bus>( ).ToArray( ); }
            // A Global with no Bus element comes through as null and becomes an empty list, as in
            // the other serialized setters.
            set { _BusList = value == null ? new List<IConfBus>( ) : new List<IConfBus>( value.Cast<IConfBus>( ) ); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type
        {
            get => typeField;
            set => typeField = value;
        }

        [XmlIgnore]
        public IConfListNetworkBus NetworkBus
        {
            get => SerializedNetworkBus;
            set => SerializedNetworkBus = value as Conf_ListNetworkBus;
        }

        [System.Xml.Serialization.XmlElementAttribute("BusList", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_ListNetworkBus BusListSerialized
        {
            get => SerializedNetworkBus;
            set => SerializedNetworkBus = value;
        }

        /// <summary>
        /// XmlSerializer only handles public members, so this private property is read and
        /// written as the BusList element through BusListSerialized.
        /// </summary>
        private Conf_ListNetworkBus SerializedNetworkBus
        {
            get => busListField;
            set => busListField = value;
        }
    }
}
