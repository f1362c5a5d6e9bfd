/*
 * Wraps one catalog module with its quantity and the option and accessory packages attached to it,
 * for saving to and loading from XML. Setting Reference looks the module up in the PAC catalog.
 * Each attached list has two views: an XmlIgnore typed list and a serialized list of concrete data
 * models. The serialized getter keeps the copy it hands out, and the typed getter folds that copy
 * back in. FullProductList adds up the quantities of the accessories, the options and the module
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.Interface.Product.Option;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using System.ComponentModel;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{   
    /// <summary>
    /// Class representing a Module Package.
    /// </summary>
    public class ModulePackageDataModel : Package<IModule>, IModulePackage
	{
		#region Constants
		private const string EmptyString = "";
		#endregion Constants

		#region Fields
		/// <summary>
		/// One dictionary is reused for every read of FullProductList, so a reference a caller kept
		/// from an earlier read changes when FullProductList is read again.
		/// </summary>
		private Dictionary<IProduct, int> _FullProductList;
	    private List<IOptionPackage> _AssociatedOptionList;
		private List<IAccessoryPackage> _AssociatedAccessoryList;
		/// <summary>
		/// When not null, this holds the copy last handed out to the serializer, and the next read
		/// of AssociatedOptionList passes it to TopologyModuleDataModel.AppendNewItems.
		/// </summary>
		private List<OptionPackageDataModel> _SerializedOptionList;
		private List<AccessoryPackageDataModel> _SerializedAccessoryList;
		private List<IProductPackage> _AssociatedDeviceList;
		private string _setReference;
		#endregion Fields

		#region Constructor
		public ModulePackageDataModel()
	    {
            _AssociatedOptionList = new List<IOptionPackage>();
            _AssociatedAccessoryList = new List<IAccessoryPackage>();
            _AssociatedDeviceList = new List<IProductPackage>();
			_FullProductList= new Dictionary<IProduct, int>();
        }

		/// <summary>
		/// Chains to the parameterless constructor, so the lists and dictionary exist before the
		/// module is stored.
		/// </summary>
		public ModulePackageDataModel( IModule module ) : this()
		{
            Object = module;
		}
        #endregion Constructor

        #region Properties
        [XmlIgnore]
        public string Origin
        {
            get
            {   
                // Either part alone is enough: CategoryGroup "A" with a null Category gives "A/".
                if (!String.IsNullOrEmpty(CategoryGroup) || !String.IsNullOrEmpty(Category))
                {
                    return string.Format("{0}/{1}", CategoryGroup, Category);
                }

                return string.Empty;
            }
        }

        [XmlAttribute]
        [DefaultValue(EmptyString)]
        public string CategoryGroup { get; set; }

        [XmlAttribute]
        [DefaultValue(EmptyString)]
        public string Category { get; set; }	

		[XmlIgnore]
	    public IModule Module
		{
			get { return Object; }
		}

		[XmlIgnore]
		public int PowerConsumption
		{
			get { return Module.PowerConsumption; }
		}

	    [XmlAttribute("Reference")]
		public string Reference
		{
			get { return _setReference; }
			set
			{   
				_setReference = value;
				// The raw value is kept even when it is null or empty, but Object is then left as
				// it was rather than cleared.
				if ( string.IsNullOrEmpty(value) )
					return;

				MELSALIO.PSxBuilder.ProductCatalog.Catalog.PACCatalog catalog = CatalogManager.Instance.GetCatalog<MELSALIO.PSxBuilder.ProductCatalog.Catalog.PACCatalog>();
				// The RuggedizedReference field lookup runs only when the reference lookup returns
				// null.
				Object =  catalog.GetProductFromReference<IModule>(value) ?? catalog.GetProductFromFieldName<IModule>("RuggedizedReference", value);
			}
		}

		[XmlIgnore]
	    public List<IOptionPackage> AssociatedOptionList
	    {
            get { if (_SerializedOptionList != null) TopologyModuleDataModel.AppendNewItems(_AssociatedOptionList, _SerializedOptionList); _SerializedOptionList = null; return _AssociatedOptionList; }
            // Clearing the pending copy stops items from the previous list being merged into the
            // new one.
            set { _SerializedOptionList = null; _AssociatedOptionList = value; }
	    }
		[XmlElement( "OptionPackage" )]
		public List<OptionPackageDataModel> SerializedAssociatedOptionList
		{
			// The cast throws if a list holds an IOptionPackage that is not an
			// OptionPackageDataModel, so only concrete data models can be saved to XML. Items the
			// serializer adds to the returned copy on load are taken into the list on its next read.
			get { return _SerializedOptionList = AssociatedOptionList.Cast<OptionPackageDataModel>().ToList(); }
			set { _SerializedOptionList = null; _AssociatedOptionList = value.Cast<IOptionPackage>().ToList(); }
		}

	    [XmlIgnore]
	    public List<IAccessoryPackage> AssociatedAccessoryList
	    {
            get { if (_SerializedAccessoryList != null) TopologyModuleDataModel.AppendNewItems(_AssociatedAccessoryList, _SerializedAccessoryList); _SerializedAccessoryList = null; return _AssociatedAccessoryList; }
            set { _SerializedAccessoryList = null; _AssociatedAccessoryList = value; }
	    }
		[XmlElement( "AccessoryPackage" )]
		public List<AccessoryPackageDataModel> SerializedAssociatedAccessoryList
		{
			// Like the option list, the cast throws unless every package is an
			// AccessoryPackageDataModel.
			get { return _SerializedAccessoryList = AssociatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList(); }
			set { _SerializedAccessoryList = null; _AssociatedAccessoryList = value.Cast<IAccessoryPackage>().ToList(); }
		}

	    [XmlIgnore]
	    public List<IProductPackage> AssociatedDeviceList
	    {
            get { return _AssociatedDeviceList; }
            set { _AssociatedDeviceList = value; }
	    }

		[XmlIgnore]
		public Dictionary<IProduct, int> FullProductList
		{
			get
			{
				// Reading AssociatedAccessoryList and AssociatedOptionList below first merges any
				// pending serialized copies.
				_FullProductList.Clear();

				foreach ( IAccessoryPackage package in AssociatedAccessoryList )
					foreach ( KeyValuePair<IProduct, int> kvp in package.FullProductList )
						AddQuantity( kvp.Key, kvp.Value );

				foreach( IOptionPackage package in AssociatedOptionList )
					foreach ( KeyValuePair<IProduct, int> kvp in package.FullProductList )
						AddQuantity( kvp.Key, kvp.Value );

				// Example: an accessory package listing product P with 2 and an option package
				// listing P with 1 leave P at 3, and then the module is added with this package's
				// Quantity.
				AddQuantity( Module, Quantity );
				return _FullProductList;
			}
		}
        #endregion Properties

        #region Methods
		private void AddQuantity( IProduct product, int quantity )
		{
			int current;
			// For a product not yet present, TryGetValue leaves current at 0, so the first add
			// stores the quantity as it is.
			_FullProductList.TryGetValue( product, out current );
			_FullProductList[ product ] = current + quantity;
		}
        #endregion Methods
    }
}
