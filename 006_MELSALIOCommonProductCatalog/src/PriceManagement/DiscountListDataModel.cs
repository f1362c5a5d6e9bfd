/*
 * Holds the discount list and exposes it twice: SerializedDiscounts as concrete items for
 * XmlSerializer, and Discounts as the interface view for code.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
	[XmlRoot("Discount")]
	public class DiscountListDataModel : DataModelBase, IDiscountListDataModel, IDataModel
	{
		private List<IDiscountItemDataModel> _discounts = new List<IDiscountItemDataModel>();
		public string FileOriginalPath
		{
			get;
			set;
		}
		[XmlElement("Discount")]
		public DiscountItemDataModel[] SerializedDiscounts
		{
			get
			{
				// The typed range variable casts each item, so every entry must be a
				// DiscountItemDataModel or this getter throws.
				return (from DiscountItemDataModel d in this._discounts
				select d).ToArray<DiscountItemDataModel>();
			}
			set
			{
				// A null array leaves the current list untouched.
				if (value != null)
				{
					this._discounts = (
						from d in value
						select d).Cast<IDiscountItemDataModel>().ToList<IDiscountItemDataModel>();
				}
			}
		}
		[XmlIgnore]
		public IEnumerable<IDiscountItemDataModel> Discounts
		{
			get
			{
				// Returns the backing list itself, while the setter stores a copy of what it is
				// given.
				return this._discounts;
			}
			set
			{
				if (value != null)
				{
					this._discounts = value.ToList<IDiscountItemDataModel>();
				}
			}
		}
	}
}
