using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product.Option;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using System;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{	
	/// <summary>
	/// Class representing an Option Package.
	/// </summary>
	public class OptionPackageDataModel : Package<IOption>, IOptionPackage
	{
		#region Fields
		private Dictionary<IProduct, int> _FullProductList ;
		private List<IAccessoryPackage> _AssociatedAccessoryList;
		// Packages added by the serializer to the list handed out by SerializedAccessoryList.
		private List<AccessoryPackageDataModel> _PendingAccessoryList;

		#endregion Fields

		#region Constructor
		public OptionPackageDataModel()
		{
			_AssociatedAccessoryList = new List<IAccessoryPackage>();
			_FullProductList = new Dictionary<IProduct, int>();
		}
		#endregion Constructor
		#region Properties

		[XmlIgnore]
		public IOption Option
		{
			get { return Object; }
		}

		[XmlAttribute("Reference")]
        public string Reference
        {
            // Returns null when no option has been resolved, for example after a reference the catalog
            // did not find.
            get { return Object == null ? null : Object.Reference; }
            set
            {
                // Replaces Object with the catalog result, which may be null if the reference is
                // unknown.
                Object = CatalogManager.Instance.GetCatalog<PACCatalog>().GetProductFromReference<IOption>(value);
            }
        }

		[XmlIgnore]
	    public List<IAccessoryPackage> AssociatedAccessoryList
	    {
            get { if (_PendingAccessoryList != null) { _AssociatedAccessoryList.AddRange(_PendingAccessoryList); _PendingAccessoryList = null; } return _AssociatedAccessoryList; }
            set { _PendingAccessoryList = null; _AssociatedAccessoryList = value; }
	    }

		/// <summary>
		/// The getter builds a fresh copy, kept while empty so that packages the serializer adds
		/// to it are picked up.
		/// </summary>
		[XmlElement( "AccessoryPackage" )]
		public List<AccessoryPackageDataModel> SerializedAccessoryList
		{
			get { var list = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList(); _PendingAccessoryList = list.Count == 0 ? list : null; return list; }
			set { _PendingAccessoryList = null; _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList(); }
		}
		
		/// <summary>
		/// Cleared and rebuilt on each read; the same dictionary instance is returned every time.
		/// </summary>
		[XmlIgnore]
		public Dictionary<IProduct, int> FullProductList
		{
			get
			{
				_FullProductList.Clear();

				// Accessories are counted by their own product and quantity only, not their nested
				// contents.
				foreach ( IAccessoryPackage package in AssociatedAccessoryList )
					AddQuantity( package.Object, package.Quantity );

				AddQuantity( Object, Quantity );
				return _FullProductList;
			}
		}
        #endregion Properties

        #region Methods
		/// <summary>
		/// A missing product reads as zero, so totals for duplicates add up, e.g. 1 plus 4 gives 5.
		/// </summary>
		private void AddQuantity( IProduct product, int quantity )
		{
			int current;
			_FullProductList.TryGetValue( product, out current );
			_FullProductList[ product ] = current + quantity;
		}
        #endregion Methods
    }
}
