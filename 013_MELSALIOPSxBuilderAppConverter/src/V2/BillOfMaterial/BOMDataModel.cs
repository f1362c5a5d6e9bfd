/*
 * Holds a bill of material as a tree of items under one root, serialized to XML as a
 * BillOfMaterial element with the root as its Item child. Lookups walk the tree recursively: known
 * locations are collected from group items that have a full location. AddAdditionalItem uses those
 * locations to find the parent for a new item, and merges the new item into an existing one with
 * the same reference and location when there is one. Spare counts, additional items and discounts
 * are also computed or applied by recursive descent from the root or a given item. The constructor
 * subscribes to the price manager singleton, so Dispose must be called to detach it.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using IBillOfMaterial = MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.IBillOfMaterial;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.PriceManagers;
using System.Linq;
using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Price;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.BillOfMaterial;

namespace MELSALIO.PSxBuilder.AppConverter.V2.BillOfMaterial
{
    [XmlRoot("BillOfMaterial")]
    public class BOMDataModel : DataModelBase, IBillOfMaterial
    {
        /// <summary>
        /// Starts as an empty Item so that Root, the price totals and the tree walks work before
        /// anything is loaded.
        /// </summary>
        private IItem _rootItem = new MELSALIO.PSxBuilder.AppConverter.V2.Product.Item();
        public const string SPARE_DICTIONNARY_SEPARATOR = "+";
        private Dictionary<string, IItem> _knownLocations;
        private int _globalDiscountRate = 0;
        private Interface.Model.Project.IProjectInformation _projectInformation;
        private Interface.Plant.IPlant _plant;

        public BOMDataModel()
        {
            PriceManager.Instance.PricingDiscovered += OnPricingDiscovered;
        }

        /// <summary>
        /// The getter casts to the concrete Item, so if AddItem has installed another IItem
        /// implementation as root, reading RootItem throws InvalidCastException. Null assignments
        /// are ignored, so this setter never leaves the root null.
        /// </summary>
        [XmlElement("Item")]
        public MELSALIO.PSxBuilder.AppConverter.V2.Product.Item RootItem { get { return (MELSALIO.PSxBuilder.AppConverter.V2.Product.Item)_rootItem; } set { if (value != null) _rootItem = value; } }
        [XmlIgnore]
        public IItem Root { get { return _rootItem; } }

        #region Properties
        /// <summary>
        /// With DefaultValue(0), XmlSerializer omits the attribute when the rate is 0.
        /// </summary>
        [DefaultValue(0)]
        [XmlAttribute]
        public int GlobalDiscountRate { get { return _globalDiscountRate; } set { _globalDiscountRate = value; } }

        [XmlIgnore]
        public Interface.Model.Project.IProjectInformation ProjectInformation { get { return _projectInformation; } set { if (value != null) _projectInformation = value; } }

        [XmlIgnore]
        public Interface.Plant.IPlant Plant { get { return _plant; } set { if (value != null) _plant = value; } }

        [XmlIgnore]
        public double TotalNetPrice { get { return _rootItem.TotalNetPrice; } }

        [XmlIgnore]
        public double TotalPrice { get { return _rootItem.TotalPrice; } }

        [XmlIgnore]
        public IEnumerable<string> KnownLocations 
        { 
            // Rebuilt on every read by walking the whole tree, so the result reflects the current
            // items. AddAdditionalItem reads it to refresh the dictionary before each lookup.
            get 
            { 
                if (_knownLocations == null) _knownLocations = new Dictionary<string, IItem>();
                else _knownLocations.Clear();
                BrowseItemForLocation(_rootItem);
                return _knownLocations.Keys;
            } 
        }

        #endregion
        #region Event Handling

        private void OnPricingDiscovered(object sender, PriceListUpdatedEventArgs argument)
        {
        } 
        /// <summary>
        /// Depth-first search below parentItem, or below the root when it is null (the root node
        /// itself is not compared), for an item with the same Reference and Location; the first
        /// match in pre-order wins.
        /// </summary>
        private bool TryFindSameItem(IItem item, out IItem foundItem, IItem parentItem = null)
        {
            var items = (parentItem != null) ? parentItem.Items : RootItem.Items;
            foundItem = null;
            foreach (var _item in items)
            {
                if (_item.Reference == item.Reference && _item.Location == item.Location) 
                {
                    foundItem = _item;
                    return true;
                }
                // The recursive call resets foundItem to null when nothing matches, so a false
                // result leaves it null.
                if(TryFindSameItem(item, out foundItem, _item)) return true;
            }
            return false;
        }
        #endregion
        #region Commands
        public IEnumerable<IAdditionnalItem> GetAdditionnalItems(IItem item = null)
        {
            if (item == null) item = _rootItem;
            var resultSet = new List<IAdditionnalItem>();
            // An additional item is returned as is and its children are not searched; the root
            // itself counts if it is one.
            if (item is IAdditionnalItem) resultSet.Add(item as IAdditionnalItem);
            else foreach (var _item in item.Items) resultSet.AddRange(GetAdditionnalItems(_item));
            return resultSet;
        }
        public IEnumerable<KeyValuePair <string, int>> GetSpareCounts(IItem item = null)
        {
            IEnumerable<KeyValuePair<string, int>> resultSet = new List<KeyValuePair<string, int>>();
            if (item == null) item = _rootItem;
            // An item with spares reports only itself, and its children are not visited. Example:
            // FullLocation "A1", Reference "R7" and Spare 2 yield the pair ("A1+R7", 2).
            if (item.Spare > 0) 
            {
                // An item with spares but no location or reference yields nothing, and its
                // children are skipped as well.
                if(string.IsNullOrEmpty(item.FullLocation) || string.IsNullOrEmpty(item.Reference)) return resultSet;
                var key = item.FullLocation + SPARE_DICTIONNARY_SEPARATOR + item.Reference;
                return new KeyValuePair<string, int>[] { new KeyValuePair<string, int>(key, item.Spare) };
            }
            else
            {
                // Union keeps only distinct pairs, so two identical key-and-count pairs from
                // different branches appear once.
                foreach (var _item in item.Items) resultSet = resultSet.Union(GetSpareCounts(_item));
                return resultSet;
            }
        }
        /// <summary>
        /// Add item to the corresponding hierarchy
        /// </summary>
        public IItem AddAdditionalItem(IItem item)
        {
            IItem parent;
            // KnownLocations is read first so the dictionary reflects the current tree.
            // The lookup uses FullLocation, while the emptiness check uses Location.
            var knownLocations = KnownLocations;
            // Only group items are recorded as locations, so a full location that names a
            // non-group item or nothing at all raises InvalidOperationException.
            if (string.IsNullOrEmpty(item.Location) || !_knownLocations.TryGetValue(item.FullLocation, out parent)) throw new InvalidOperationException("Orphan item");

            IItem otherItem;
            // The search covers the whole subtree under the parent. On a match, the new quantity
            // is added to the existing item (for example, 3 plus 2 gives 5), and the passed item
            // is not inserted.
            if (TryFindSameItem(item, out otherItem, parent))
            {
                otherItem.Quantity += item.Quantity;
                return otherItem;
            }
            else
            {
                parent.AddItem(item, generateChange: true);
                return item;
            }
        }
        /// <summary>
        /// use this for root item
        /// </summary>
        public void AddItem(IItem item, IItem parent = null)
        {
            // Without a parent, the item replaces the whole root tree.
            if (parent == null) _rootItem = item;
            else parent.AddItem(item, generateChange: true);
        }

        public void AddItems(IEnumerable<IItem> items)
        {
            RootItem.AddItems(items);
        }

        public void ClearItems()
        {
            RootItem.Clear();
        }
        /// <summary>
        /// remove item from root item
        /// </summary>
        public void RemoveItem(IItem item)
        {
            RootItem.RemoveItem(item, true);
        }

        public IItem GetLocalItem(IItem item, IItem parent = null)
        {
            IItem resultSet = null;
            // A null item maps to the root; otherwise the result is the instance held under parent
            // that has the same Identifier.
            if (item == null) resultSet = RootItem;
            else
            {
                if (parent == null) parent = RootItem;
                // Throws when no item with that Identifier exists under parent.
                if (!parent.TryFindFromIdentifier(item.Identifier, out resultSet)) throw new InvalidOperationException("Item synchronization error");
            }

            return resultSet;
        }
        /// <summary>
        /// Create list of known locations for reference
        /// </summary>
        private void BrowseItemForLocation(IItem item)
        {
            // Only groups with a non-blank FullLocation are recorded; when several share one, the
            // first reached in the pre-order walk is kept.
            if (item.IsGroup && !string.IsNullOrWhiteSpace(item.FullLocation) && !_knownLocations.ContainsKey(item.FullLocation)) _knownLocations.Add(item.FullLocation, item);
            foreach (var _item in item.Items) BrowseItemForLocation(_item);
        }
        /// <summary>
        /// Apply global discount rate on hierarchy
        /// </summary>
        /// <param name="globalDiscount">discount assigned to the parent item and all its descendants, -1 by default</param>
        /// <param name="parentItem">RootItem is used when null</param>
        public bool UpdateDiscounts(int globalDiscount = -1, IItem parentItem = null)
        {
            // The same rate is written to the start item and every descendant; the default of -1
            // is written as is, and GlobalDiscountRate is not changed. The method returns true in
            // every case.
            if (parentItem == null) parentItem = RootItem;
            parentItem.DiscountRate = globalDiscount;
            foreach(var item in parentItem.Items)UpdateDiscounts(globalDiscount, item);
            return true;
        }
        #endregion
        #region Dispose
        public void Dispose()
        {
            // Detaches from the singleton price manager, which otherwise keeps a reference to this
            // model through the handler.
            PriceManager.Instance.PricingDiscovered -= OnPricingDiscovered;
        }
        #endregion

        public void LoadPricing(FILE_TYPE type, string filePath = null)
        {
            // The ModelUpdated notification is raised only when the price manager reports a
            // successful load.
            if (PriceManager.Instance.LoadPricing(FILE_TYPE.PRICE_FILE, filePath))
            {
                Utilities.Application.ApplicationContext.EventManager.Raise(
                    new Utilities.Event.Event(Interface.Event.EventType.Notification, "ModelUpdated", null, Constants.BillOfMaterial_MODULE_NAME, null, Utilities.Event.Event.OneShot));
            }
        }
    }
}
