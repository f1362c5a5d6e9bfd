using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.Interface;
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.Common.ProductCatalog.PriceManagement;
using MELSALIO.Common.Utilities;
using System.Linq;
using System.Windows;
using System.Reflection.Emit;
using System.ComponentModel;

using PSX = MELSALIO.PSxBuilder.Interface;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    /// <summary>
    /// Serialized with the root element BillOfMaterial; the item tree goes under a single Item
    /// element.
    /// </summary>
    [XmlRoot("BillOfMaterial")]
    public class BOMDataModel : DataModelBase, IBillOfMaterial, IDataModel, IDisposable
    {
        #region Public constants
        /// <summary>
        /// Joins FullLocation and Reference in spare keys: location "A1" with reference "X" gives
        /// "A1+X".
        /// </summary>
        public const string SPARE_DICTIONNARY_SEPARATOR = "+";
        #endregion

        #region Private members
        int _globalDiscountRate;
        /// <summary>
        /// Filled only when KnownLocations is read; AddAdditionalItem reads it first.
        /// </summary>
        Dictionary<string, IItem> _knownLocations;
        /// <summary>
        ///     hold p roject information of this BOM
        /// </summary>
        private IProjectInformation _projectInformation;
        /// <summary>
        ///     Hold the no-value root item
        /// </summary>
        private IItem _rootItem = new Item();
        /// <summary>
        /// Holds the selected plant type
        /// </summary>
        private PSX.Plant.IPlant _plant;
        #endregion

        #region Constructor
        /// <summary>
        ///     Default constructor
        /// </summary>
        public BOMDataModel()
        {
            // Subscribes to the PriceManager singleton, which keeps a reference to this model
            // until Dispose unsubscribes.
            PriceManager.Instance.PricingDiscovered += new EventHandler<PriceListUpdatedEventArgs>(OnPricingDiscovered);
            PriceManager.Instance.PriceNotChanged += new EventHandler<PriceListUpdatedEventArgs>(OnPriceFileUnchanged);
        }
        #endregion

        #region Exposed elements to the rest

        [XmlElement("Item")]
        public Item RootItem
        {
            get { return (Item) _rootItem; }
            // Null is ignored, so an assigned null keeps the current tree.
            set {
                if (value != null)
                    _rootItem = value;
            }
        }

        [XmlIgnore]
        public IItem Root
        {
            get { return _rootItem; }
        }
        /// <summary>
        ///     In percentage
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public int GlobalDiscountRate { get { return _globalDiscountRate; } set { _globalDiscountRate = value; } }
        #endregion
        
        #region Properties
        /// <summary>
        ///     project data
        /// </summary>
        [XmlIgnore]
        public IProjectInformation ProjectInformation
        {
            get { return _projectInformation; }
            set
            {
                // Null is ignored, so once set the project information cannot be cleared through
                // this setter.
                if (value != null)
                    _projectInformation = value;
            }
        }
        /// <summary>
        ///     Get or set the plant for this 
        /// </summary>
        [XmlIgnore]
        public PSX.Plant.IPlant Plant
        {
            get
            {
                return _plant;
            }
            set
            {
                // Same rule: a null plant is ignored.
                if (value != null)
                    _plant = value;
            }
        }
        /// <summary>
        ///     Get the sum of all net prices for all childs items
        /// </summary>
        [XmlIgnore]
        public double TotalNetPrice
        {
            get
            {
                return _rootItem.TotalNetPrice;
            }
        }
        /// <summary>
        ///     Get the total list price for all child items
        /// </summary>
        [XmlIgnore]
        public double TotalPrice
        {
            get
            {
                return _rootItem.TotalPrice;
            }
        }
        /// <summary>
        ///     Get all known locations
        /// </summary>
        [XmlIgnore]
        public IEnumerable<string> KnownLocations
        {
            get
            {
                // Rebuilt from the tree on every read, so it reflects items added since the last
                // read.
                if (_knownLocations == null)
                {
                    _knownLocations = new Dictionary<string, IItem>();
                }
                else
                {
                    _knownLocations.Clear();
                }

                // This also refreshes the map that AddAdditionalItem searches.
                BrowseItemForLocation(_rootItem);

                return _knownLocations.Keys;
            }
        }
        #endregion

        #region Events
        private void OnPricingDiscovered(object sender, PriceListUpdatedEventArgs argument)
        {
            // Modal prompt with No as the default button; anything but Yes leaves Overwrite false.
            MessageBoxResult result = MessageBox.Show("Do you want to overwrite your existing price file ?", "Prices update",
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.None);

            argument.Overwrite = result == MessageBoxResult.Yes;
        }

        private void OnPriceFileUnchanged(object sender, PriceListUpdatedEventArgs argument)
        {
            // Informational only; nothing in the model changes.
            MessageBox.Show("Price/discount are unchanged", "Prices update");
        }

        #endregion

        #region Private methods
        /// <summary>
        ///     Search recursively trough each item to find an item which as same reference and same location
        /// </summary>
        /// <param name="item">item to test</param>
        /// <param name="foundItem">item found</param>
        /// <param name="parentItem">where to search</param>
        /// <returns>true if found</returns>
        private bool TryFindSameItem(IItem item, out IItem foundItem, IItem parentItem = null)
        {
            //pre-condition
            IEnumerable<IItem> subItems = parentItem != null ? parentItem.Items : RootItem.Items;
            // A null parentItem means searching under RootItem; the root itself is never compared.
            foundItem = null;

            // Depth-first: each child is compared before its own subtree, and the first match
            // wins.
            foreach (IItem itemInChild in subItems)
            {
                //found same reference on there
                if (itemInChild.Reference == item.Reference &&
                    itemInChild.Location == item.Location)
                {
                    foundItem = itemInChild;
                    return true;
                }
                else if (TryFindSameItem(item, out foundItem, itemInChild))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        
        #region Public methods
        /// <summary>
        ///     Recursive process ....
        /// </summary>
        /// <param name="item">to process</param>
        /// <returns>all additional items</returns>
        public IEnumerable<IAdditionnalItem> GetAdditionnalItems(IItem item = null)
        {
            // Null starts from the root.
            if (item == null)
                item = _rootItem;

            List<IAdditionnalItem> addItems = new List<IAdditionnalItem>();
            // An additional item is returned as it is, and its own children are not searched.
            if (item is IAdditionnalItem)
            {
                addItems.Add((IAdditionnalItem)item);
            }
            else
            {
                foreach (IItem child in item.Items)
                {
                    addItems.AddRange(GetAdditionnalItems(child));
                }
            }
            return addItems;
        }
        /// <summary>
        ///     Get all spare total 
        /// </summary>
        /// <param name="item">item to process for spares</param>
        /// <returns>key/value pair where Key is a possibly unique string</returns>
        public IEnumerable<KeyValuePair<string, int>> GetSpareCounts(IItem item = null)
        {
            // Stays empty for an item that has spares but no FullLocation or Reference.
            IEnumerable<KeyValuePair<string, int>> keyValue = new List<KeyValuePair<string, int>>();

            if (item == null)
                item = _rootItem;

            // An item with spares is counted as a whole, and its children are skipped.
            if (item.Spare > 0)
            {
                if (string.IsNullOrEmpty(item.FullLocation) || string.IsNullOrEmpty(item.Reference))
                    return keyValue;
                
                // Example: FullLocation "A1", Reference "X" and Spare 2 give ("A1+X", 2).
                String fullKey = item.FullLocation + SPARE_DICTIONNARY_SEPARATOR + item.Reference;

                keyValue = new KeyValuePair<string, int>[] { new KeyValuePair<string, int>(fullKey, item.Spare) };
            }
            else
            {
                foreach (IItem element in item.Items)
                {
                    // Union only drops pairs equal in both key and count, so one key with two
                    // different counts appears twice. Union is deferred, so duplicates are removed
                    // each time the result is enumerated.
                    keyValue = keyValue.Union(GetSpareCounts(element));
                }
            }
            return keyValue;
        }
        /// <summary>
        ///     Add a new item 
        /// </summary>
        /// <param name="item">item to add</param>
        /// <remarks>item MUST HAVE a valid location (not null not empty)</remarks>
        /// <remarks>So that the concat of BOM and Item's locations matches a registered location</remarks>
        /// <exception cref="System.InvalidOperationException">There is no put-able location found for that item</exception>
        public IItem AddAdditionalItem(IItem item)
        {
            IItem location;
            // The location must be the FullLocation of a group of the current tree, or the item is
            // rejected; KnownLocations is read first so the dictionary reflects that tree.
            var knownLocations = KnownLocations;
            if (string.IsNullOrEmpty(item.Location) || !_knownLocations.TryGetValue(item.FullLocation, out location))
            {
                throw new InvalidOperationException("Orphan item");
            }

            IItem itemInRoot;
            // Only the target location's subtree is searched for the same Reference and Location.
            if (TryFindSameItem(item, out itemInRoot, location))
            {
                // Merge: the existing item's Quantity grows, and the passed item is not added.
                itemInRoot.Quantity += item.Quantity;
                return itemInRoot;
            }
            else
                location.AddItem(item, true);

            return item;
        }
        /// <summary>
        ///     Add an item to bill of materials
        /// </summary>
        /// <param name="item">reference to an item (not null)</param>
        /// <param name="parent">parent to add the item to, if null the item becomes the root item</param>
        public void AddItem(IItem item, IItem parent = null)
        {
            if (parent == null)
            {
                // Replaces the whole tree; the old root and its children are dropped from this
                // model.
                _rootItem = item;
            }
            else
            {
                parent.AddItem(item, true);
            }
        }
        /// <summary>
        ///     add multiple items in root item
        /// </summary>
        /// <param name="items">elements to add</param>
        public void AddItems(IEnumerable<IItem> items)
        {
            RootItem.AddItems(items);
        }
        /// <summary>
        ///     Empty the items 
        /// </summary>
        public void ClearItems()
        {
            RootItem.Clear();
        }
        /// <summary>
        ///     Remove an item 
        /// </summary>
        /// <param name="item">item to remove</param>
        public void RemoveItem(IItem item)
        {
            RootItem.RemoveItem(item, true);
        }
        /// <summary>
        ///     Get associated item
        /// </summary>
        /// <param name="item">reference item</param>
        /// <param name="parent">look in this scope, if null then look in global scope</param>
        /// <returns>item found not null</returns>
        /// <exception cref="System.InvalidOperationException">Unable to get item</exception>
        public IItem GetLocalItem(IItem item, IItem parent = null)
        {
            IItem localElement = null;

            if (item == null)
            {
                // A null item returns the root itself.
                localElement = RootItem;
            }
            else
            {
                if (parent == null)
                    parent = RootItem;

                // Matched by Identifier under parent. A missing match throws, so the result is
                // never null.
                if (!parent.TryFindFromIdentifier(item.Identifier, out localElement))
                {
                    throw new InvalidOperationException("Item synchronization error");
                }
            }
            return localElement;
        }
        /// <summary>
        ///     Recursive method that browses the elements to get all locations which are leaves of
        ///     group's subitems
        /// </summary>
        /// <param name="item">item to browse</param>
        private void BrowseItemForLocation(IItem item)
        {
            // Only groups with a non-blank FullLocation count. For a repeated location, the first
            // group found in pre-order wins.
            if (item.IsGroup && 
                !string.IsNullOrWhiteSpace(item.FullLocation) &&
                !_knownLocations.ContainsKey(item.FullLocation))
            {
                _knownLocations.Add(item.FullLocation, item);                
            }

            foreach (IItem child in item.Items)
            {
                BrowseItemForLocation(child);
            }
        }
        /// <summary>
        ///     Update the price of the item and its child by looking on a predefined price-list (if found)
        /// </summary>
        /// <param name="childItem">null = no child, otherwise, only update child</param>
        /// <returns>true</returns>
        public bool UpdatePrices(IItem childItem = null)
        {
            if (childItem == null)
            {
                childItem = RootItem;
            }

            // Items with a Product get no price assigned here; their ListPrice getter is only
            // read.
            if (childItem.Product != null)
            {
                //get the price for the flying reference
                //ignore the value returned
                double totalPrice = childItem.ListPrice;
            }
            else if (!string.IsNullOrEmpty(childItem.Reference))
            {
                IPriceItemDataModel priceToFound = PriceManager.Instance.FindPrice(childItem.Reference);
                // A reference missing from the price list sets the list price to 0.
                childItem.ListPrice = priceToFound != null ? priceToFound.LocalizedListPrice : 0;
            }

            // Children are always visited, whichever branch ran above.
            foreach (IItem element in childItem.Items)
            {
                UpdatePrices(element);
            }

            // Always true.
            return true;
        }
        /// <summary>
        ///     Update global or sub-item discounts
        /// </summary>
        /// <param name="globalDiscount">01 apply the global discount to all items</param>
        /// <param name="childItem">null = no child, otherwise, only update child</param>
        public bool UpdateDiscounts(int globalDiscount = -1, IItem childItem = null)
        {
            if (childItem == null)
            {
                childItem = RootItem;
            }

            // The same rate is written to the given item and every descendant, including the
            // default -1 as it is.
            childItem.DiscountRate = globalDiscount;

            foreach (IItem element in childItem.Items)
            {
                UpdateDiscounts(globalDiscount, element);
            }

            return true;
        }
        #endregion

        #region IDisposable members
        public void Dispose()
        {
            // A new delegate on the same target and method equals the subscribed one, so this
            // removes it.
            PriceManager.Instance.PricingDiscovered -= new EventHandler<PriceListUpdatedEventArgs>(OnPricingDiscovered);
            PriceManager.Instance.PriceNotChanged -= new EventHandler<PriceListUpdatedEventArgs>(OnPriceFileUnchanged);
        }
        #endregion

        public void LoadPrices(FILE_TYPE type, string filePath = null)
        {
            PriceManager.Instance.LoadPricing(type, filePath);
        }
    }
}
