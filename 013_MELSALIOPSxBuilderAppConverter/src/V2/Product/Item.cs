/*
 * Models a priced product line that can also be a group of child items, forming a tree. Each item
 * either follows a catalog product, which then supplies reference, description, type, family and
 * price, or keeps its own values; the description, type, family and price setters are ignored
 * while a product is set. Prices and quantities roll up from children to groups, locations are
 * joined from parent to child on add, and depth is refreshed down the tree. Adds, removes and,
 * once a change exists, modifications record clones in a change list and call an optional notify
 * delegate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class Item : DynamicPropertyList, IItem
    {
        #region Attributes
        public const string LOCATION_SEPARATOR = "/";

        /// <summary>
        /// -1 means no unit price; ListPrice treats any value not above zero as 0.
        /// </summary>
        private double _unitPrice = -1;
        private string _reference;
        private IProduct _product;
        private string _description;
        private string _family;
        private string _type;
        /// <summary>
        /// -1 means no explicit discount; DiscountRate and NetPrice then fall back to the product's
        /// discount group.
        /// </summary>
        private Int32 _discountRate = -1;
        private List<IItem> _items = new List<IItem>();
        private string _location;

        private Guid _identifier;

        /// <summary>
        /// Called with this item after a recorded add or remove, and after every property change
        /// that calls NotifyItemModified.
        /// </summary>
        private NotifyItemStatusChangeDelegate _notifyDelegate;

        /// <summary>
        /// Root items stay at 0; UpdateDepth sets each Item child to its parent's depth plus one.
        /// </summary>
        private int _depth = 0;
        /// <summary>
        /// Change records, stored as clones; once the list is non-empty, NotifyItemModified also
        /// records each modification.
        /// </summary>
        private List<IItem> _changes = new List<IItem>();
        private string _fullLocation;
        #endregion

        #region Constructor
        public Item()
        {
            // Each new item gets a fresh Guid; clones copy it, so a clone shares its source's
            // identifier.
            this._identifier = Guid.NewGuid();
            this.Status = PossibleChangeEnum.Unchanged;
            this.Quantity = 1;
            this.Spare = 0;
            
        }

        public Item(NotifyItemStatusChangeDelegate notifyDelegate)
            :this()
        {
            this._notifyDelegate= notifyDelegate;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get the file hash that serialized / deserialize this object
        /// </summary>
        [XmlIgnore]
        public string FileHash { get; set; }

        /// <summary>
        /// Get the version who serialized / deserialize the ipt file
        /// </summary>
        [XmlIgnore]
        public string Version { get; set; }


        /// <summary>
        /// Get/Set a unique identifier of the item
        /// </summary>
        [XmlAttribute]
        public Guid Identifier
        {
            get { return _identifier; }
            set
            {
                _identifier = value; 
            }
        }

        /// <summary>
        /// Get/Set the status of the item
        /// </summary>
        [XmlIgnore]
        public PossibleChangeEnum Status { get; set; }

        /// <summary>
        /// Returns this item's records followed by those of all descendants, in child order. A
        /// Removed item returns its own list itself rather than a copy, and its children's records
        /// are left out.
        /// </summary>
        [XmlIgnore]
        public List<IItem> ChangedElements
        {
            get 
            {
                List<IItem> changedElements = new List<IItem>(_changes);
                if (Status == PossibleChangeEnum.Removed)
                    return _changes;
                else
                {
                    foreach (IItem item in _items)
                    {
                        changedElements.AddRange(item.ChangedElements);
                    }
                    return changedElements;
                }
            }
        }
        
        [XmlAttribute]
        public string Reference
        {
            // A product's reference wins; a stored empty string reads back as null.
            get
            {
                if (_product != null)
                    return _product.Reference;
                else if (!string.IsNullOrEmpty(_reference))
                    return _reference;
                else
                    return null; 
            }
            set 
            {
                try
                {
                    // The catalog lookup result replaces _product, and any exception from the
                    // lookup is swallowed; the raw value goes into _reference only when _product
                    // is null afterwards.
                    _product = CatalogManager.Instance.GetProductFromReference(value);
                }
                catch {/*Do nothing*/}

                if (_product == null)
                    _reference = value;

                NotifyItemModified();
            }
        }

        [XmlIgnore]
        public IProduct Product
        {
            get
            {
                return _product;
            }
            set
            {
                // Setting a product clears the stored reference, so the product's reference is
                // used; setting null keeps whatever _reference held.
                _product = value;
                if (_product != null)
                    _reference = null;
                NotifyItemModified();
            }
        }

        [XmlAttribute]
        [DefaultValue("")]
        public string Description
        {
            get 
            {
                if (_product != null)
                    return _product.ShortDescription;
                else if (_description != null)
                    return _description;
                else
                    return null; 
            }
            set 
            {
                if (_product != null)
                    return;
                _description = value;
                NotifyItemModified();
            }
        }
             
        [XmlAttribute]
        [DefaultValue(1)]
        public Int32 Quantity { get; set; }

        [XmlIgnore]
        public Int32 TotalQuantity
        {
            get {
                // Spares count towards totals: Quantity 3 and Spare 1 give 4.
                return Quantity + Spare;
            }
        }

        #region Calculation

        [XmlIgnore]
        public double TotalPrice
        {
            get {
                // A group ignores its own ListPrice and multiplies the sum of its children's
                // totals by its own TotalQuantity: children totalling 10 and 5 in a group of
                // quantity 2 give 30. A leaf with ListPrice 12.5 and TotalQuantity 4 gives 50.
                if(IsGroup)
                    return Items.Sum(item => item.TotalPrice)* TotalQuantity;
                
                return ListPrice * TotalQuantity;
            }
        }

        [XmlIgnore]
        public double TotalNetPrice
        {
            get
            {
                // Same rollup as TotalPrice, using NetPrice for leaves.
                if (IsGroup)
                    return Items.Sum(item => item.TotalNetPrice) * TotalQuantity;

                return NetPrice * TotalQuantity;
            }
        }

        [DefaultValue(-1)]
        [XmlAttribute]
        public int DiscountRate {
            get
            {
                // Reports the explicit rate if one is set, else the product's discount group rate,
                // else 0.
                if (this._discountRate != -1)
                    return this._discountRate;
                else if (_product != null && _product.DiscountGroup != null)
                    return _product.DiscountGroup.Discount;
                else
                    return 0;
            }
            set 
            {
                this._discountRate = value;
                NotifyItemModified();
            }
        }

        [XmlIgnore]
        public double NetPrice
        {
            get  
            {
                // An explicit rate is applied to ListPrice, with the discount rounded to two
                // decimals: ListPrice 200 at rate 15 gives 200 - 30 = 170. Without an explicit
                // rate, a product with a discount group supplies its own NetPrice; otherwise no
                // discount applies.
                if(_discountRate != -1)
                    return ListPrice - Math.Round(ListPrice / 100 * _discountRate, 2);
                else if( _product != null && _product.DiscountGroup != null)
                    return _product.NetPrice;
                else
                    return this.ListPrice;
            }
        }

        [DefaultValue(0)]
        [XmlAttribute]
        public double ListPrice
        {
            get
            {
                // A product's price wins; otherwise only a positive stored unit price is returned,
                // else 0.
                if (_product != null)
                    return _product.Price;
                else if (_unitPrice > 0)
                    return _unitPrice;
                else
                    return 0;
            }
            set
            {
                if (_product != null)
                    return;
                _unitPrice = value;
                NotifyItemModified();
            }
        }

        [DefaultValue(0)]
        [XmlAttribute]
        public Int32 Spare { get; set; }

        #endregion

        [XmlAttribute]
        [DefaultValue(null)]
        public virtual String Location
        {
            get 
            { 
                return _location; 
            }
            set 
            {
                if (value == null)
                {
                    _location = null;
                    _fullLocation = null;
                    return;
                }

                _location = value;
                // A full location that already begins with the new value is kept; otherwise it
                // restarts from the value. With full location A/B, setting A keeps A/B while
                // setting B gives B.
                if(_fullLocation == null || !_fullLocation.StartsWith(value))
                    _fullLocation = _location;
            }  
        }

        [XmlIgnore]
        public virtual String FullLocation
        {
            get { return _fullLocation; }
            set
            {
                _fullLocation = value;
            }
        } 

        [XmlIgnore]
        public virtual Boolean IsGroup 
        { 
            get 
            {
                // Any child, even one without a reference, makes this a group.
                return _items.Count > 0;
            } 
        }

        [XmlIgnore]
        public Int32 Depth
        {
            get { return _depth; }
            private set { _depth = value; }
        }

        [XmlIgnore]
        public string Type
        {
            get 
            {
                if(_product != null)
                    return _product.Type;
                else if (!string.IsNullOrEmpty(_type))
                    return _type;
                else
                    return null;
            }
            set 
            {
                if (_product != null)
                    return;
                _type = value;
                NotifyItemModified();
            }
        }

        [XmlIgnore]
        public string Family
        {
            get
            {
                if (_product != null)
                    return _product.Family;
                else if (!string.IsNullOrEmpty(_family))
                    return _family;
                else
                    return null;
            }

            set
            {
                if (_product != null)
                    return;
                _family = value;
                NotifyItemModified();
            }
        }

        [XmlIgnore]
        public IEnumerable<IItem> Items
        {
            get { return _items; }
        }

        [XmlElement("AdditionnalItem", typeof(AdditionnalItemBase))]
        [XmlElement("Item", typeof(Item))]
        public Item[] SerializedItems
        {
            get 
            {
                // Only children with a non-blank reference, or with children of their own, are
                // written; the cast throws if a kept child is not an Item.
                var savedItems = from item in _items 
                        where !string.IsNullOrWhiteSpace(item.Reference)|| item.IsGroup
                           select item;
                return savedItems.Cast<Item>().ToArray(); 
            }
            set 
            { 
                // XmlSerializer assigns the whole array after reading it. Each element goes
                // through AddItem with change recording on, so a freshly read tree holds Added
                // records and fires the delegate.
                if (value != null)
                {
                    AddItems(value);
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<IItem> DistinctItems
        {
            get 
            {
                // Walks this item and all descendants, merging by reference. The first item with a
                // given reference is cloned without children or locations; later ones with the
                // same ordinal-equal reference add their Quantity and Spare. So X with 2 and X
                // with 3 yield one X of 5.
                var distinctItems = new Dictionary<String, IItem>();
                CollectDistinctItems(this, ref distinctItems);
                return distinctItems.Values;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Add an item to the item collector
        /// </summary>
        /// <param name="item"></param>
        /// <param name="generateChange">True if the add should be recorded as a change</param>
        public virtual void AddItem(IItem item, Boolean generateChange = true)
        {
            // No duplicate check is made, so the same item can be added twice.
            _items.Add(item);

            // The join uses this item's Location, not its FullLocation. A parent at R1 and a child
            // at S2 give the child R1/S2, and a child without a location gets R1. An empty or
            // equal parent location leaves the child's full location alone.
            if (string.IsNullOrEmpty(item.Location))
                item.FullLocation = this.Location;
            else if(!string.IsNullOrEmpty(this.Location) && item.Location != this.Location)
                item.FullLocation = this.Location + LOCATION_SEPARATOR + item.Location;

            // Refreshes depth for the whole subtree, including any children the new item already
            // holds.
            UpdateDepth();
            if (generateChange)
            {
                // update status
                Status = PossibleChangeEnum.Unchanged;

                // update of the clone
                item.Status = PossibleChangeEnum.Added;
                // The child's live Status is set to Added before cloning so the record carries it.
                // The record is a childless clone of this item holding a clone of the child, added
                // with recording off so no record is made inside it.
                IItem parent = (IItem)this.Clone();
                parent.AddItem((IItem)item.Clone(), false);
                _changes.Add(parent);

                // notify delegate
                if (_notifyDelegate != null)
                    _notifyDelegate(this);
            }
        }

        /// <summary>
        /// Add a collection of item to the IItem collector
        /// </summary>
        /// <param name="items"></param>
        public virtual void AddItems(IEnumerable<IItem> items)
        {
            Debug.Assert(items != null);
            foreach (var item in items)
            {
                AddItem(item);
            }
        }

        /// <summary>
        /// Remove an item from the item collector
        /// </summary>
        /// <param name="item">The item to remove</param>
        /// <param name="generateChange">True if the add should be recorded as a change</param>
        /// <returns>True if the item is successfuly removed</returns>
        public virtual bool RemoveItem(IItem item, Boolean generateChange=true)
        {
            bool isItemRemoved;
            // Only a direct child is removed here. Otherwise the children are asked in turn,
            // stopping at the first that succeeds, with recording on regardless of generateChange,
            // so the record lands on the item that actually held it.
            isItemRemoved = _items.Remove(item);
            if (!isItemRemoved)
            {
                if (_items.Any(childItem => childItem.RemoveItem(item)))
                    isItemRemoved = true;
            }
            else
            {
                if(generateChange)
                {
                    Status = PossibleChangeEnum.Unchanged;

                    // The record mirrors AddItem, with the removed item marked Removed.
                    item.Status = PossibleChangeEnum.Removed;
                    IItem parent = (IItem)this.Clone();
                    parent.AddItem((IItem)item.Clone(), false);
                    _changes.Add(parent);

                    // notify delegate
                    if (_notifyDelegate != null)
                        _notifyDelegate(this);
                }
            }
            return isItemRemoved;
        }

        public IEnumerable<IItem> FindItemFromLocation(String location, Boolean strict=false)
        {
            var locatedItems = new List<IItem>();
            // Searches depth-first from this item. A null or empty location finds nothing, and
            // strict mode needs an exact FullLocation match. Otherwise any FullLocation starting
            // with the text matches, so R1 finds R1/S2 and also R10.
            if(string.IsNullOrEmpty(location))
                return locatedItems;

            if(!string.IsNullOrEmpty(this.FullLocation))
            {
                if(strict)
                {
                    if(this.FullLocation == location)
                        locatedItems.Add(this);
                }
                else if(this.FullLocation.StartsWith(location))
                        locatedItems.Add(this);
            }

            foreach (var childItem in _items)
                locatedItems.AddRange(childItem.FindItemFromLocation(location, strict));
            return locatedItems;
        }

        

        public Boolean Contains(IItem item)
        {
            // Looks only at descendants, never at this item itself, using List.Contains equality.
            if (_items.Contains(item))
                return true;

            return _items.Any(childItem => childItem.Contains(item));
        }

        public void Clear()
        {
            // Drops direct children only, without change records, depth updates or notification.
            _items.Clear();
        }

        public bool TryFindFromIdentifier(Guid identifier, out IItem foundItem)
        {
            // Pre-order search that returns the first match, checking this item before its
            // children.
            if(this.Identifier.Equals(identifier))
            {
                foundItem = this;
                return true;
            }

            foreach (IItem child in _items)
                if (child.TryFindFromIdentifier(identifier, out foundItem))
                    return true;

            foundItem = null;
            return false;
        }

        /// <summary>
        /// Clone the Item into a target Item
        /// </summary>
        /// <param name="target">The target Item</param>
        protected void Clone(ref Item target)
        {
            // if there is no product we copy the description information
            if (this.Product == null)
            {
                // Without a product, the stored reference, type, family and price are copied
                // through their setters; the description is not copied. The target's empty change
                // list keeps these setters from recording anything.
                target.Reference = this.Reference;
                target.Type = this.Type;
                target.Family = this.Family;
                target.ListPrice = this.ListPrice;
            }
            else
                target.Product = this.Product;

            target.Identifier = this.Identifier;
            target.Status = this.Status;
            target.Location = this.Location;
            target.FullLocation = this.FullLocation;

            target.Quantity = this.Quantity;
            target.Spare = this.Spare;
            // Copies the effective rate, so a rate drawn from the product, or the default 0,
            // becomes explicit on the target, and the target's NetPrice then uses the rounding
            // formula.
            target.DiscountRate = this.DiscountRate;            
        }


        /// <summary>
        /// Clone the current item and it's child
        /// </summary>
        /// <returns>The cloned item</returns>
        public virtual Object Clone()
        {
            // Shallow copy: always a plain Item, with no children, no change records and no notify
            // delegate.
            Item copyItem = new Item();

            Clone(ref copyItem);

            return copyItem;
        }

        /// <summary>
        /// Realise a deep clone of the item and it's child
        /// </summary>
        /// <returns></returns>
        public virtual IItem CloneRecursively()
        {
            Item copyItem = (Item)Clone();

            foreach (IItem item in _items)
            {
                // Children are added with recording on, so the copy gets Added records and each
                // cloned child's Status becomes Added.
                copyItem.AddItem(item.CloneRecursively());
            }

            return copyItem;
        }

        /// <summary>
        /// Clear the item and it's child <see cref="ChangedElements"/> list
        /// </summary>
        public void ClearChanges()
        {
            // Clears records for the whole subtree but leaves each Status as it is.
            _changes.Clear();
            foreach (IItem item in _items)
                item.ClearChanges();
        }

        public bool ShouldSerializeDescription()
        {
            return _description != null;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Event fire when an item is modified.
        /// </summary>
        private void NotifyItemModified()
        {
            // Modifications are recorded only after some change already exists, so edits to an
            // item with no records leave Status and records untouched and only call the delegate.
            if (_changes.Count != 0)
            {
                this.Status = PossibleChangeEnum.Modified;
                this._changes.Add((IItem)Clone());
            }
            // notify delegate
            if (_notifyDelegate!=null)
                _notifyDelegate(this);
        }

        private void UpdateDepth()
        {
            // Children of other IItem types, and everything below them, keep their depth.
            foreach (Item childItem in _items.OfType<Item>())
            {
                childItem.Depth = this._depth + 1;
                childItem.UpdateDepth();
            }
        }

        private void CollectDistinctItems(IItem parentItem, ref Dictionary<String, IItem> distinctItems)
        {
            Debug.Assert(parentItem != null);

            // Items with a blank reference are not merged, but their children are still visited.
            if (!String.IsNullOrWhiteSpace(parentItem.Reference))
            {
                IItem item = null;
                if(!distinctItems.TryGetValue(parentItem.Reference, out item))
                {
                    item = (IItem)parentItem.Clone();
                    item.Location = null;
                    item.FullLocation = null;
                    distinctItems.Add(parentItem.Reference, item);
                }
                else
                {
                    item.Spare += parentItem.Spare;
                    item.Quantity += parentItem.Quantity;
                }
            }

            // Look for children
            foreach (IItem item in parentItem.Items)
                CollectDistinctItems(item, ref distinctItems);
        }


        #endregion

        
    }
}
