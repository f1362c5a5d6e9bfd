/*
 * Defines the in-memory control network and a small XML record that names a control network and
 * its XML file. The control network acts as an item group holding nested groups and items under a
 * fixed name.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using MELSALIO.PSxBuilder.AppConverter.V1.Resources;
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
	using System.Xml;

	public class ControlNetwork : IControlNetwork, IItemGroup
	{
		public ControlNetwork()
		{

			// Both lists start empty so callers can add to them without null checks; because they
			// are XmlIgnore, they are never filled from XML.
			ItemGroups = new List<IItemGroup>();
			Items = new List<IItem>();
		}

		public const string DEFAULT_GROUP_NAME = "Control Network";

		private IProfile _Profile;

		[XmlIgnore]
		public IProfile Profile { get { return _Profile; } set { _Profile = value; } }
		[XmlIgnore]
		public List<IItemGroup> ItemGroups { get; set; }
		[XmlIgnore]
		public List<IItem> Items { get; set; }

		#region IItemGroup Membres

		/// <summary>
		/// Always returns DEFAULT_GROUP_NAME, and any assignment is discarded.
		/// </summary>
		[XmlIgnore]
		public string Name { get { return DEFAULT_GROUP_NAME; } set { } }
		#endregion
	}

	/// <summary>
	/// Serialized as a ControlNetwork element with Name and XmlFileName as attributes.
	/// </summary>
	[XmlType("ControlNetwork")]
	public class ControlNetworkFileInfo
	{
		[XmlAttribute]
		public string Name { get; set; }


		[XmlAttribute]
		public string XmlFileName { get; set; }
	}
}
