/*
 * Models one bus that owns drops and islands. Each is kept in an interface-typed list for code and
 * mirrored by a concrete-typed array that XmlSerializer reads and writes. Saving casts every list
 * item to Conf_Drop or Conf_Island, and loading replaces the list with a new one built from the
 * array. AddIsland gives a new island the smallest key not already taken, then appends it.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    [Serializable()]
    [XmlType(AnonymousType = true)]
    public class Conf_Bus : IConfBus, IConfBusMxx, IConfBusSTB
    {
        private List<IConfDrop> _DropList;
        private List<IConfIsland> _IslandList = new List<IConfIsland>();

        public Conf_Bus()
        {
            _DropList = new List<IConfDrop>();
        }

        [XmlIgnoreAttribute()]
        public List<IConfDrop> Drop
        {
            get
            {
                return _DropList;
            }
            set
            {
                _DropList = value;
            }
        }

        [XmlElement("Drop")]
        public Conf_Drop[] DropSerialized
        {
            get
            {
                // Throws InvalidCastException when saving if any drop is not a Conf_Drop.
                return _DropList.Cast<Conf_Drop>().ToArray();
            }
            set
            {
                // A null array gives an empty list, so Drop is not null after loading through this
                // setter.
                if (value == null)
                {
                    _DropList = new List<IConfDrop>();
                }
                else
                {
                    _DropList = value.Cast<IConfDrop>().ToList();
                }
            }
        }

        [XmlAttributeAttribute()]
        public string Type { get; set; }

        [XmlAttributeAttribute()]
        public string Name { get; set; }

        [XmlAttributeAttribute()]
        public string Num { get; set; }

        [XmlAttributeAttribute()]
        public string HeadPos { get; set; }

        [XmlIgnoreAttribute()]
        public List<IConfIsland> Island
        {
            get
            {
                return _IslandList;
            }
            set
            {
                _IslandList = value;
            }
        }

        [XmlElement("Island", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Island[] IslandSerialized
        {
            get
            {
                // Same rule as DropSerialized: every island must be a Conf_Island, or saving
                // throws.
                return _IslandList.Cast<Conf_Island>().ToArray();
            }
            set
            {
                if (null == value)
                {
                    _IslandList = new List<IConfIsland>();
                }
                else
                {
                    _IslandList = value.Cast<IConfIsland>().ToList();
                }
            }
        }

        #region STB methods

        /// <summary>
        /// Adds an island under the lowest free island key
        /// </summary>
        /// <param name="island"></param>
        public int AddIsland(IConfIsland island)
        {
            // Searches upward from 0 for the first unused key, so with keys 0, 1 and 3 present the
            // loop stops at i = 2. SingleOrDefault throws if two islands already share a key that
            // is checked, and a null island throws when its key is set.
            for (int i = 0; i < int.MaxValue; i++)
            {
                if (Island.SingleOrDefault(isl => isl.IslandKey == i) == null)
                {
                    island.IslandKey = i;
                    break;
                }
            }

            // The island must be a Conf_Island, or this cast throws after its key has already been
            // assigned.
            Island.Add((Conf_Island) island);

            return island.IslandKey;
        }
        #endregion
    }
}
