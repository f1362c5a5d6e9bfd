/*
 * Holds the price items, written as Item elements under a Price root through SerializedItems, and
 * exposed to code through Prices.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
	[XmlRoot("Price")]
	public class PriceListDataModel : DataModelBase, IPriceListDataModel, IDataModel
	{
		private List<IPriceItemDataModel> _prices = new List<IPriceItemDataModel>();
		public string FileOriginalPath
		{
			get;
			set;
		}
		[XmlElement("Item")]
		public PriceItemDataModel[] SerializedItems
		{
			get
			{
				// Each entry must be a PriceItemDataModel, or the cast in this getter throws.
				return (from PriceItemDataModel p in this._prices
				select p).ToArray<PriceItemDataModel>();
			}
			set
			{
				// Null is ignored and keeps the current items; both setters store copies, while
				// the Prices getter returns the backing list.
				if (value != null)
				{
					this._prices = value.ToList<IPriceItemDataModel>();
				}
			}
		}
		[XmlIgnore]
		public IEnumerable<IPriceItemDataModel> Prices
		{
			get
			{
				return this._prices;
			}
			set
			{
				if (value != null)
				{
					this._prices = value.ToList<IPriceItemDataModel>();
				}
			}
		}
	}
}
