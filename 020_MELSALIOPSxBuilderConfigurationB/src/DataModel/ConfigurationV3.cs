/*
 * Models a legacy configuration under a ControlUnit root, holding identity attributes, a list of
 * buses and a network bus list. Bus and NetworkBus hold the data, and BusSerialized and
 * NetworkBusSerialized are the concrete-typed views XmlSerializer writes as Bus and BusList
 * elements. The constructor fills both with empty containers, and loading replaces them. Warning
 * 1591, the missing-XML-comment warning, is turned off for this file.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// Shares the ControlUnit root name with Configuration, so the serializer type the caller picks
    /// decides which model a file is read into.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "ControlUnit", Namespace = "", IsNullable = false)]
    public class ConfigurationV3 : ILegacyConfiguration, IDataModel
    {
        #region Data

        [XmlAttribute]
        public string FileHash { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute, DefaultValue((string) null)]
        public string Comment { get; set; }

        [XmlAttribute]
        public string AccessoryProfileName { get; set; }

        [XmlIgnoreAttribute()]
        public List<IConfBus> Bus { get; set; }

        #region Serialization

        [XmlElement("Bus", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Bus[] BusSerialized
        {
            // Every bus must be a Conf_Bus, and Bus must not be null when saving, or this getter
            // throws.
            get { return Bus.Cast<Conf_Bus>().ToArray(); }
            set
            {
                // A null array gives a new empty list, so Bus stays non-null after loading.
                Bus = (null == value)
                          ? new List<IConfBus>()
                          : value.Cast<IConfBus>().ToList();
            }
        }

        #endregion

        #endregion

        #region Powerbus - Infrastructures in file 

        /// <summary>
        /// This member holds the actual information for Bus-App networks, ie. the list of bus
        /// </summary>
        [XmlIgnore]
        public IConfListNetworkBus NetworkBus { get; set; }

        /// <summary>
        /// This member exists just for the serialization to work XML Wise, as they wanted it, in v3
        /// </summary>
        [XmlElement("BusList", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_ListNetworkBus NetworkBusSerialized
        {
            // Any other IConfListNetworkBus implementation reads as null here, so no BusList
            // element is written for it.
            get { return NetworkBus as Conf_ListNetworkBus; }
            set { NetworkBus = value; }
        }

        #endregion

        /// <summary>
        /// Has no DefaultValue, so the flag is always written and reads back as false when absent.
        /// </summary>
        [XmlAttribute]
        public bool IsAccessoriesAlreadyEdited { get; set; }

        #region c-tor

        public ConfigurationV3()
        {
            Bus = new List<IConfBus>();
            // Gives a non-null container for saving; a missing BusList element on load keeps this
            // empty one.
            NetworkBus = new Conf_ListNetworkBus();
        }

        #endregion
    }
}

#pragma warning restore 1591
