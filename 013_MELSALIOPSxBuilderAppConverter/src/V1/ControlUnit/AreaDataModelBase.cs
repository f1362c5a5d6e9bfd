#region

using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

#endregion

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	/// <summary>
	/// An area holds both a set of items and a set of item groups.
	/// </summary>
	public class AreaDataModelBase : ScopedObjectBase, IArea
	{
		#region IArea Members

		[XmlIgnore]
		public List<IItemGroup> ItemGroups { get; set; }

		[XmlIgnore]
		public List<IItem> Items { get; set; }
		/// <summary>
		/// Both lists start empty so callers can add without null checks; the setters still accept
		/// null.
		/// </summary>
		public AreaDataModelBase()
		{
			ItemGroups = new List<IItemGroup>();
			Items = new List<IItem>();
		}

		#endregion

		#region IItemGroup Members

		public int Id { get; set; }
		public string Name { get; set; }

		#endregion
	}
}
