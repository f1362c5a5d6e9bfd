/*
 * Pairs one accessory and its quantity with a list of associated accessory packages, and maps both
 * to XML: the accessory as a Reference attribute looked up in the catalog, and the children as
 * nested AccessoryPackage elements. The XML list property hands out a copy and keeps it, and
 * entries added to that copy join the real list on the next read of AssociatedAccessoryList.
 * FullProductList totals quantities per product over the direct children and the package itself.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

#endregion

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	public class AccessoryPackageDataModel : Package<IAccessory>, IAccessoryPackage, IFullProductList
	{
		#region Fields

		private readonly Dictionary<IProduct, int> _fullProductList;
		private List<IAccessoryPackage> _associatedAccessoryList;
		private List<AccessoryPackageDataModel> _serializedAccessoryList;

		#endregion

		#region Constructors and Destructors

		public AccessoryPackageDataModel()
		{
			_associatedAccessoryList = new List<IAccessoryPackage>();
			_fullProductList = new Dictionary<IProduct, int>();
		}

		#endregion

		#region IAccessoryPackage Members

		[XmlIgnore]
		public IAccessory Accessory
		{
			get { return Object; }
		}

		[XmlAttribute("Reference")]
		public string Reference
		{
			get { return Object.Reference; }
			set { Object = CatalogHelper.GetProductFromReference<IAccessory>(value, "PACCatalog", false); }
		}

		[XmlIgnore]
		public List<IAccessoryPackage> AssociatedAccessoryList
		{
			get
			{
				if(_serializedAccessoryList != null)
				{
					// Only entries past the current count are new, because the snapshot began as a
					// copy of this list. For example, with 2 packages held and a third added to
					// the snapshot, Skip(2) appends just that one.
					_associatedAccessoryList.AddRange(_serializedAccessoryList.Skip(_associatedAccessoryList.Count).Cast<IAccessoryPackage>().ToList());
					_serializedAccessoryList = null;
				}
				return _associatedAccessoryList;
			}
			set { _associatedAccessoryList = value; _serializedAccessoryList = null; }
		}

		#endregion

		#region IFullProductList Members

		[XmlElement("AccessoryPackage")]
		public List<AccessoryPackageDataModel> SerializedAccessoryList
		{
			// Storing the copy is what lets items added to it reach AssociatedAccessoryList. The
			// cast throws if any child is not an AccessoryPackageDataModel.
			get { return _serializedAccessoryList = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList(); }
			set { _associatedAccessoryList = value.Cast<IAccessoryPackage>().ToList(); _serializedAccessoryList = null; }
		}
		[XmlIgnore]
		public Dictionary<IProduct, int> FullProductList
		{
			// The stored dictionary is rebuilt on every read. Same-product entries are merged,
			// e.g. children of 2 and 3 give
			// 5.
			get
			{
				_fullProductList.Clear();
				foreach(var accessoryPackage in AssociatedAccessoryList)
				{
					int count;
					_fullProductList.TryGetValue(accessoryPackage.Object, out count);
					_fullProductList[accessoryPackage.Object] = count + accessoryPackage.Quantity;
				}
				int ownCount;
				_fullProductList.TryGetValue(Object, out ownCount);
				_fullProductList[Object] = ownCount + Quantity;
				return _fullProductList;
			}
		}
		#endregion
	}
}
