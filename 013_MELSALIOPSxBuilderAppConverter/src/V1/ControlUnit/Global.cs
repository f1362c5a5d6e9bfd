#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

#endregion

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	[XmlType(AnonymousType = true)]
	[Serializable]
	public class Global
	{
		#region Properties
		private List<IConfBus> _busList = new List<IConfBus>();
		[XmlIgnore]
		public List<IConfBus> Bus
		{
			get { return _busList; }
			set { _busList = value; }
		}

		[XmlElement("Bus")]
		public Conf_Bus[] BusSerialized
		{
			// Every bus must be a Conf_Bus or the cast throws while writing XML.
			get { return _busList.Cast<Conf_Bus>().ToArray(); }
			// As in the drop and island setters, a null value (no Bus element) gives an empty list.
			set { _busList = value == null ? new List<IConfBus>() : new List<IConfBus>(value.Cast<IConfBus>()); }
		}

		[XmlAttribute]
		public string Type { get; set; }

		[XmlIgnore]
		public IConfListNetworkBus NetworkBus
		{
			get { return SerializedNetworkBus; }
			// An implementation other than Conf_ListNetworkBus is stored as null.
			set { SerializedNetworkBus = value as Conf_ListNetworkBus; }
		}

		[XmlElement("BusList", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Conf_ListNetworkBus BusListSerialized
		{
			get { return SerializedNetworkBus; }
			set { SerializedNetworkBus = value; }
		}

		/// <summary>
		/// XmlSerializer only maps public members, so this private property is read and written
		/// as the BusList element through BusListSerialized.
		/// </summary>
		private Conf_ListNetworkBus SerializedNetworkBus { get; set; }
		#endregion
	}
}
