using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// Container for the second format's buses and network bus list.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Global
    {
        private List<IConfBus> _BusList;

        public Global()
        {
            _BusList = new List<IConfBus>();
        }

        [XmlIgnoreAttribute()]
        public List<IConfBus> Bus
        {
            get { return _BusList; }
            set { _BusList = value; }
        }

        /// <summary>
        /// Every item in Bus must be a Conf_Bus, or Cast throws when the file is saved. As with the
        /// other serialized arrays, no Bus element (null) gives an empty list; the previous list is
        /// replaced on load.
        /// </summary>
        [XmlElement("Bus")]
        public Conf_Bus[] BusSerialized
        {
            get { return _BusList.Cast<Conf_Bus>().ToArray(); }

            set { _BusList = (null == value) ? new List<IConfBus>() : value.Cast<IConfBus>().ToList(); }
        }

        [XmlAttributeAttribute()]
        public string Type { get; set; }

        /// <summary>
        /// This member holds the actual information for Bus-App networks, ie. the list of bus
        /// </summary>
        [XmlIgnore]
        public IConfListNetworkBus NetworkBus
        {
            // Returns the same object that is written as BusList, so the two views can never drift
            // apart.
            get { return SerializedNetworkBus; }

            // A value that is not a Conf_ListNetworkBus becomes null here, and no BusList element
            // is written for it.
            set { SerializedNetworkBus = value as Conf_ListNetworkBus; }
        }

        [XmlElement("BusList", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_ListNetworkBus BusListSerialized
        {
            get { return SerializedNetworkBus; }
            set { SerializedNetworkBus = value; }
        }

        /// <summary>
        /// This member exists just for the serialization to work XML Wise, as they wanted it, in v3;
        /// XmlSerializer maps only public members, so it is written as BusList through BusListSerialized.
        /// </summary>
        private Conf_ListNetworkBus SerializedNetworkBus { get; set; }
    }
}
