/*
 * Defines the XML-mapped bus and drop nodes of a legacy configuration: a bus holds drops and
 * islands, and a drop holds racks. Each child collection lives in an interface-typed list and is
 * exposed to XmlSerializer through a concrete-typed array property. That property's getter casts
 * every item, and its setter copies the array into a new list, turning null into an empty list.
 * AddIsland gives a new island the smallest free non-negative key before adding it.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
	using System.Linq;
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

    #region Metadata

    [XmlType(AnonymousType = true)]
    [Serializable()]
    public class Conf_Bus : IConfBus, IConfBusMxx, IConfBusSTB
    {
        #region Properties
		private List<IConfDrop> _DropList = new List<IConfDrop>();
        [XmlIgnore]
        public List<IConfDrop> Drop
        {
            get { return _DropList; }
            set { _DropList = value; }
        }

        [XmlElement("Drop")]
        public Conf_Drop[] DropSerialized
        {
            // The cast throws InvalidCastException if any drop is not a Conf_Drop. The returned
            // array is a fresh copy, so changing it leaves the bus unchanged.
            get { return _DropList.Cast<Conf_Drop>().ToArray(); }
            set
            {
	            _DropList = value == null ? new List<IConfDrop>() : new List<IConfDrop>(value.Cast<IConfDrop>());
            }
        }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Num { get; set; }

        [XmlAttribute]
        public string HeadPos { get; set; }

		private List<IConfIsland> _IslandList = new List<IConfIsland>();
		[XmlIgnore]
		public List<IConfIsland> Island
		{
			get { return _IslandList; }
			set { _IslandList = value; }
		}
		[XmlElement("Island", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Conf_Island[] IslandSerialized
		{
			get { return _IslandList.Cast<Conf_Island>().ToArray(); }
			set 
			{ 
				if (value == null)
					_IslandList = new List<IConfIsland>();
				else
					_IslandList = new List<IConfIsland>(value.Cast<IConfIsland>()); 
			}
		}
        #endregion
        #region Interface Methods
		/// <summary>
		/// Scans keys from 0 upward and takes the first one no island uses; for example, keys 0, 1
		/// and 3 give 2. SingleOrDefault throws if two islands already share a scanned key. The
		/// cast throws if the island is not a Conf_Island, and by then its key has already been
		/// set.
		/// </summary>
		public int AddIsland(IConfIsland island)
	    {
		    for (var i = 0; i < Int32.MaxValue; i++)
		    {
			    if(Island.SingleOrDefault(isl=>isl.IslandKey == i) == null)
			    {
				    island.IslandKey = i;
					break;
			    }
		    }
		    Island.Add((Conf_Island)island);
		    return island.IslandKey;
	    }
        #endregion
    }

    [XmlType(AnonymousType=true)]
    [Serializable()]
    public class Conf_Drop : IConfDrop , ILocalizedItem
    {
        #region Properties
		private List<IConfRack> _RackList = new List<IConfRack>();
        [XmlIgnore]
        public List<IConfRack> Rack
        {
            get { return _RackList; }
            set { _RackList = value; }
        }

        [XmlElement("Rack")]
        public Conf_Rack[] RackSerialized
        {
            get
            {
	            return _RackList.Cast<Conf_Rack>().ToArray();
            }
            set
            {
	            if (value == null)
		            _RackList = new List<IConfRack>();
	            else
		            _RackList = new List<IConfRack>(value.Cast<IConfRack>());
            }
        }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string Num { get; set; }

        [XmlAttribute]
        public string AreaName { get; set; }

        [XmlAttribute]
        public bool UseRuggedizedHardware { get; set; }
        #endregion
    }
}
#endregion
