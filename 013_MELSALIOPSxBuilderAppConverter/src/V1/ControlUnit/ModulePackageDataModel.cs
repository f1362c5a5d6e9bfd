/*
 * Wraps one catalog module with its option, accessory and device packages and sums them into
 * per-product counts. Setting Reference looks the module up in the catalog, which is how a loaded
 * package gets its Object back. The option and accessory lists each have an interface view for
 * code and a concrete view for XmlSerializer. The concrete getter returns a snapshot, and entries
 * appended to it are merged into the real list on the next access through either view.
 * FullProductList walks accessories, options and the module itself to total the quantity of each
 * product.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

using CatalogHelper = MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers.CatalogHelper;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	public class ModulePackageDataModel : Package<IModule>, IModulePackage
	{
		#region Private Fields

	    /// <summary>
	    /// One dictionary instance is reused: FullProductList clears and refills it on every read,
	    /// so a reference kept from an earlier read changes with the next one.
	    /// </summary>
	    private readonly Dictionary<IProduct, int> _fullProductList;

		#endregion

        #region Constructor
	    public ModulePackageDataModel()
	    {
	        _associatedOptionList = new List< IOptionPackage >();
            _associatedAccessoryList = new List< IAccessoryPackage >();

            AssociatedDeviceList = new List<IProductPackage>();

            _fullProductList = new Dictionary< IProduct, int >();
	    }

	    /// <summary>
	    /// Sets Object directly without going through Reference, so Reference stays null for
	    /// packages built this way.
	    /// </summary>
	    public ModulePackageDataModel( IModule module ): this()
	    {
            Object = module;
	    }
        #endregion

        #region IModulePackage implementation

        [System.Xml.Serialization.XmlIgnore]
        public int PowerConsumption { get { return Module.PowerConsumption; } }

        private string _setReference = null;

        [System.Xml.Serialization.XmlIgnore]
        public IModule Module
        {
            get
            {
                return base.Object;
            }
        }

        [System.Xml.Serialization.XmlAttribute( "Reference" )]
        public string Reference
        {
            get
            {
               
                return _setReference;
            }

            // The string is kept even when it is empty. Only a non-empty value triggers a catalog
            // lookup whose result replaces Object, so setting an empty Reference leaves the
            // previous module in place.
            set
            {
                
                    _setReference = value;
                    if( string.IsNullOrEmpty( value ) )
                        return;

                    Object = CatalogHelper.GetProductFromReference<IModule>( value, "PACCatalog", true );
                
            }
        }

        private List<IOptionPackage> _associatedOptionList;
        private List<OptionPackageDataModel> _loadedOptionList;
        private int _loadedOptionCount;

        /// <summary>
        /// Loaded entries are appended to the existing list rather than replacing it. For example,
        /// with two options the snapshot count is 2; if three more are appended, the first 2 are
        /// skipped and the list ends with five. A null snapshot means nothing is pending, and
        /// dropping the snapshot afterwards means it merges only once.
        /// </summary>
        private void MergeLoadedOptions()
        {
            if( this._loadedOptionList == null )
                return;
            this._associatedOptionList.AddRange( this._loadedOptionList.Skip( this._loadedOptionCount ).Cast<IOptionPackage>() );
            this._loadedOptionList = null;
        }

        [System.Xml.Serialization.XmlIgnore]
        public List<IOptionPackage> AssociatedOptionList
        {
            get {
                MergeLoadedOptions();
                return this._associatedOptionList;
                }
            set
            {
                this._loadedOptionList = null;
                this._associatedOptionList = value;
            }
        }

        [System.Xml.Serialization.XmlElement( "OptionPackage" )]
        public List<OptionPackageDataModel> SerializedAssociatedOptionList
        {
            get
            {
                MergeLoadedOptions();
                // Every element must be an OptionPackageDataModel, or ToList throws
                // InvalidCastException while enumerating the Cast.
                this._loadedOptionList = this._associatedOptionList.Cast<OptionPackageDataModel>().ToList();
                this._loadedOptionCount = this._loadedOptionList.Count;
                return this._loadedOptionList;
            }
            set { this._loadedOptionList = null; this._associatedOptionList = value.Cast<IOptionPackage>().ToList(); }
        }

        private List<IAccessoryPackage> _associatedAccessoryList;
        private List<AccessoryPackageDataModel> _loadedAccessoryList;
        private int _loadedAccessoryCount;

        /// <summary>
        /// Follows the same append-once rule as MergeLoadedOptions, for accessory packages.
        /// </summary>
        private void MergeLoadedAccessories()
        {
            if( this._loadedAccessoryList == null )
                return;
            this._associatedAccessoryList.AddRange( this._loadedAccessoryList.Skip( this._loadedAccessoryCount ).Cast<IAccessoryPackage>() );
            this._loadedAccessoryList = null;
        }

        [System.Xml.Serialization.XmlIgnore]
        public List<IAccessoryPackage> AssociatedAccessoryList
        {
            get {MergeLoadedAccessories(); return this._associatedAccessoryList;}
            set
            {
                this._loadedAccessoryList = null;
                this._associatedAccessoryList = value;
            }
        }

        [System.Xml.Serialization.XmlElement( "AccessoryPackage" )]
        public List<AccessoryPackageDataModel> SerializedAssociatedAccessoryList
        {
            get
            {
                MergeLoadedAccessories();
                // Every element must be an AccessoryPackageDataModel, or the Cast throws when
                // ToList enumerates it.
                this._loadedAccessoryList = this._associatedAccessoryList.Cast<AccessoryPackageDataModel>().ToList();
                this._loadedAccessoryCount = this._loadedAccessoryList.Count;
                return this._loadedAccessoryList;
            }
            set { this._loadedAccessoryList = null; this._associatedAccessoryList = value.Cast<IAccessoryPackage>().ToList(); }
        }

       
	    [System.Xml.Serialization.XmlIgnore]
	    public List<IProductPackage> AssociatedDeviceList { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<IProduct, int> FullProductList
        {
            get
            {
                // Totals come from each accessory and option package's own FullProductList plus
                // this module's Quantity; AssociatedDeviceList is not counted. For example,
                // accessories giving P 2, an option giving P 1, and module M with Quantity 4 yield
                // {P:3, M:4}. TryGetValue sets count to 0 for a missing key, so first sightings
                // start from zero.
                int count;
                _fullProductList.Clear();

                foreach( var accessoryPackage in this.AssociatedAccessoryList )
                {
                    foreach( var product in accessoryPackage.FullProductList )
                    {
                        _fullProductList.TryGetValue( product.Key, out count );
                        _fullProductList[product.Key] = count + product.Value;
                    }
                }

                foreach( var optionPackage in this.AssociatedOptionList )
                {
                    foreach( var product in optionPackage.FullProductList )
                    {
                        _fullProductList.TryGetValue( product.Key, out count );
                        _fullProductList[product.Key] = count + product.Value;
                    }
                }

                // Module is used as a dictionary key, so it must be non-null here or the
                // dictionary throws ArgumentNullException.
                _fullProductList.TryGetValue( this.Module, out count );
                _fullProductList[this.Module] = count + this.Quantity;

                return _fullProductList;
            }
        }

    #endregion
    }
}
