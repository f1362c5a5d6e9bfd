/*
 * Wraps a list of network buses under a BusList root element, each bus written as a NetworkBus
 * element. Both setters turn null into a new empty list, so BusList is never null. The array
 * getter casts every entry to Conf_NetworkBus and throws if one is another type.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using System.Collections.Generic;
using System.Linq;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("BusList", Namespace = "", IsNullable = false)]
    public class Conf_ListNetworkBus : IConfListNetworkBus
    {
        private List<IConfNetworkBus> _BusList;

        public Conf_ListNetworkBus()
        {
            _BusList = new List<IConfNetworkBus>();
        }

        [XmlIgnoreAttribute()]
        public List<IConfNetworkBus> BusList
        {
            get { return _BusList; }
            set
            {
                if (null == value)
                {
                    _BusList = new List<IConfNetworkBus>();
                }
                else
                {
                    // The given list is kept by reference, so later changes made by the caller
                    // show up here.
                    _BusList = value;
                }
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NetworkBus")]
        public Conf_NetworkBus[] BusListSerialized
        {
            get { return _BusList.Cast<Conf_NetworkBus>().ToArray(); }
            set
            {
                if (null == value)
                {
                    _BusList = new List<IConfNetworkBus>();
                }
                else
                {
                    _BusList = value.Cast<IConfNetworkBus>().ToList();
                }
            }
        }
    }
}
