using MELSALIO.Common.Interface.Enum;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.Common.ProductCatalog.Product
{
    /// <summary>
    /// Allow to manage tree hierachy of Product.
    /// </summary>
    public class Item : DynamicPropertyList, IItem, ITrackable<IItem>
    {
        /// <summary>
        /// Location separator for the FullLocation property.
        /// </summary>
        public const string LOCATION_SEPARATOR = "/";
        private String _reference;
        private IProduct _product;
        /// <summary>
        /// -1 marks a price or discount that was never set, so that the product or discount group
        /// value is used instead.
        /// </summary>
        private double _unitPrice = -1;
        private string _description;
        private int _discountRate = -1;
        private string _family;
        private string _type;
        private List<IItem> _items = new List<IItem>();
        private int _depth;
        private String _location;
        private String _fullLocation;
        /// <summary>
        /// Each entry is a clone of this item as it was at the time of one change: a clone holding
        /// the added or removed child for structural edits, or a plain clone for property edits.
        /// </summary>
        private List<IItem> _changes = new List<IItem>();
        private Guid _identifier;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Item()
        {
            _identifier = System.Guid.NewGuid();
            Status = PossibleChangeEnum.Unchanged;
            Quantity = 1;
            Spare = 0;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="notifyDelegate">Delegate used to notify change</param>
        public Item(NotifyItemStatusChangeDelegate notifyDelegate) : this()
        {
            _notifyDelegate = notifyDelegate;
        }

        /// <summary>
        /// File hash
        /// </summary>
        [XmlIgnore]
        public string FileHash { get; set; }

        /// <summary>
        /// File version
        /// </summary>
        [XmlIgnore]
        public string Version { get; set; }

        /// <summary>
        /// Item identifier
        /// </summary>
        [XmlAttribute]
        public Guid Identifier { get { return _identifier; } set { _identifier = value; } }

        /// <summary>
        /// Status of the current node and all node below.
        /// </summary>
        [XmlIgnore]
        public PossibleChangeEnum Status { get; set; }

        /// <summary>
        /// Collection of changed items if item is a group.
        /// For instance if we add an item to an item v1 then item v1 will be added in this collection.
        /// In case the item is not a group, only the current item is returned in this collection (even if unchanged).
        /// Otherwise this collection is empty..
        /// </summary>
        [XmlIgnore]
        public List<IItem> ChangedElements
        {
            get
            {
                List<IItem> changedElements = new List<IItem>(_changes);
                // An item that was removed reports only its own recorded changes, not those of its
                // children.
                if (Status == PossibleChangeEnum.Removed)
                    return _changes;
                //return only first layer of modification since we return parent element
                foreach (var item in _items)
                    changedElements.AddRange(item.ChangedElements);
                return changedElements;
            }
        }

        /// <summary>
        /// Reference
        /// </summary>
        [XmlAttribute]
        public String Reference
        {
            get { return _reference; }
            set { _reference = value; NotifyItemModified(); }
        }

        /// <summary>
        /// Product associated to
        /// </summary>
        [XmlIgnore]
        public IProduct Product
        {
            get { return _product; }
            set
            {
                _product = value;
                if(_product != null)
                {
                    _reference = _product.Reference;
                }
                NotifyItemModified();
            }
        }

        /// <summary>
        /// Description of the Item.
        /// </summary>
        [XmlAttribute]
        [DefaultValue("")]
        public String Description
        {
            get
            {
                if (_product != null)
                    return _product.ShortDescription;
                // Falls back to null, so an unset description is not written to XML, as
                // ShouldSerializeDescription also checks.
                return _description ?? null;
            }
            set
            {
                if (_product != null) return;
                _description = value;
                NotifyItemModified();
            }
        }

        /// <summary>
        /// Quantity
        /// </summary>
        [XmlAttribute]
        [DefaultValue(1)]
        public int Quantity { get; set; }

        /// <summary>
        /// Total quantity including spare
        /// </summary>
        [XmlIgnore]
        public int TotalQuantity { get { return Quantity + Spare; } }

        [XmlIgnore]
        public double TotalPrice
        {
            get
            {
                // Group totals multiply the sum of the children by the group's own quantity plus
                // spares. For example, children worth 10 and 5 in a group with quantity 2 and
                // spare 1 give 15 * 3 = 45.
                if (IsGroup)
                    return (Items.Sum(item => item.TotalPrice)) * TotalQuantity;
                return (ListPrice) * TotalQuantity;
            }
        }

        [XmlIgnore]
        public double TotalNetPrice
        {
            get
            {
                if (IsGroup)
                    return (Items.Sum(item => item.TotalNetPrice)) * TotalQuantity;
                return (NetPrice) * TotalQuantity;
            }
        }

        /// <summary>
        /// Discount
        /// </summary>
        [XmlAttribute]
        [DefaultValue(-1)]
        public int DiscountRate
        {
            get
            {
                if (_discountRate != -1) return _discountRate;
                if (_product != null && _product.DiscountGroup != null)
                    return _product.DiscountGroup.Discount;
                return 0;
            }
            set { _discountRate = value; NotifyItemModified(); }
        }

        [XmlIgnore]
        public double NetPrice
        {
            get
            {
                // An explicit rate overrides the product's own net price. Only the discount amount
                // is rounded: a list price of 99.99 at 15% gives 99.99 - 15.00 = 84.99.
                if (_discountRate != -1)
                    return ListPrice - Math.Round(((ListPrice / 100) * _discountRate), 2);
                if (_product != null && _product.DiscountGroup != null)
                    return _product.NetPrice;
                return ListPrice;
            }
        }

        /// <summary>
        /// Base price of the item.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public double ListPrice
        {
            get
            {
                if (_product != null) return _product.Price;
                // A price that is zero or negative, including the unset -1, reads back as 0.
                if (_unitPrice > 0) return _unitPrice;
                return 0;
            }
            set
            {
                // While a product is attached, the product's price wins and assignments are
                // ignored. The same rule holds for Description, Type and Family.
                if (_product != null) return;
                _unitPrice = value;
                NotifyItemModified();
            }
        }

        /// <summary>
        /// Spare.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public int Spare { get; set; }

        /// <summary>
        /// Location, useful and should be relative, for instance it can be the name of the subgroup
        /// </summary>
        [XmlAttribute]
        [DefaultValue(null)]
        public virtual String Location
        {
            get { return _location; }
            set
            {
                if(value == null)
                {
                    _location = null;
                    _fullLocation = null;
                    return;
                }
                _location = value;
                // Keeps a full location that already begins with this location, so that a
                // deserialized child keeps its absolute path when the relative one is set again.
                if (_fullLocation == null || !_fullLocation.StartsWith(value))
                {
                    _fullLocation = _location;
                }
            }
        }

        /// <summary>
        /// Full location, useful and absolute
        /// </summary>
        [XmlIgnore]
        public virtual String FullLocation
        {
            get { return _fullLocation; }
            set { _fullLocation = value; }
        }

        /// <summary>
        /// Indicates if the item is a group of another item or not.
        /// </summary>
        [XmlIgnore]
        public virtual bool IsGroup { get { return _items.Count > 0; } }

        /// <summary>
        /// Depth of the Item.
        /// </summary>
        [XmlIgnore]
        public int Depth { get { return _depth; } private set { _depth = value; } }

        /// <summary>
        /// Type of the item.
        /// </summary>
        [XmlIgnore]
        public String Type
        {
            get
            {
                if (_product != null) return _product.Type;
                if (!String.IsNullOrEmpty(_type)) return _type;
                return null;
            }
            set
            {
                if (_product != null) return;
                _type = value;
                NotifyItemModified();
            }
        }

        /// <summary>
        /// Family of the item.
        /// </summary>
        [XmlIgnore]
        public String Family
        {
            get
            {
                if (_product != null) return _product.Family;
                if (!String.IsNullOrEmpty(_family)) return _family;
                return null;
            }
            set
            {
                if (_product != null) return;
                _family = value;
                NotifyItemModified();
            }
        }

        /// <summary>
        /// Read only collection of Item inside this item.
        /// </summary>
        [XmlIgnore]
        public System.Collections.Generic.IEnumerable<IItem> Items { get { return _items; } }

        /// <summary>
        /// Use only for serialization
        /// </summary>
        [XmlElement("Item", typeof(Item))]
        [XmlElement("AdditionnalItem", typeof(AdditionnalItemBase))]
        public Item[] SerializedItems
        {
            get
            {
                // Leaf items with a blank reference are dropped when saving, while groups are
                // always kept.
                var items = _items.Where(item =>
                    !String.IsNullOrWhiteSpace(item.Reference) || item.IsGroup);
                return items.Cast<Item>().ToArray();
            }
            set
            {
                // Reloading goes through AddItem and so records changes. ClearChanges is needed
                // after deserializing if those are unwanted.
                if (value != null) AddItems(value);
            }
        }

        /// <summary>
        /// Return again the tree but flattened. This will ignore location,
        /// all items inside connected.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IItem> DistinctItems
        {
            get
            {
                Dictionary<string, IItem> distinctItems = new Dictionary<string, IItem>();
                CollectDistinctItems(this, ref distinctItems);
                return distinctItems.Values;
            }
        }

        /// <summary>
        /// Add an Item inside this item.
        /// Generate the change.
        /// </summary>
        /// <param name="generateChange">Allow to generate tracking changes</param>
        /// <param name="item">Item to add</param>
        public virtual void AddItem(IItem item, bool generateChange = true)
        {
            _items.Add(item);

            // A child without a location inherits the parent's location. A child with a different
            // location gets a full path joined with "/", for example "A" and "B" give "A/B".
            if (string.IsNullOrEmpty(item.Location))
            {
                item.FullLocation = Location;
            }
            else if (!string.IsNullOrEmpty(Location) && item.Location != Location)
            {
                item.FullLocation = Location + LOCATION_SEPARATOR + item.Location;
            }
            
            // Only the depths below this item are recomputed; this item's own depth is set by its
            // parent.
            UpdateDepth();

            //changes
            if(generateChange)
            {
                Status = PossibleChangeEnum.Unchanged;
                item.Status = PossibleChangeEnum.Added;
                // Somebody has added an element to another one, so modification has 
                // proceeded on this one, we should emit a change on this item
                // Item has changed, we then add it on change, with an emitter and a receiver
                var change = (Item)Clone();
                change.AddItem((IItem)item.Clone(), false);
                _changes.Add(change);
                if (_notifyDelegate != null)
                    _notifyDelegate.Invoke(this);
            }
        }

        /// <summary>
        /// Add a collection of Item to this item.
        /// Changes of each item are generated.
        /// </summary>
        /// <param name="items">Collection of item</param>
        public virtual void AddItems(IEnumerable<IItem> items)
        {
            foreach (var item in items)
                AddItem(item);
        }

        /// <summary>
        /// Remove an item if found.
        /// Generate the change if requested and if found.
        /// </summary>
        /// <param name="item">Item to remove</param>
        /// <param name="generateChange">Allow to generate tracking changes</param>
        /// <returns>Returns False if the item is not found</returns>
        public virtual bool RemoveItem(IItem item, bool generateChange = true)
        {
            var result = _items.Remove(item);
            if(!result)
            {
                // Removal is searched for down the whole tree, but only a direct removal records a
                // change. Nested removals use each child's own default, which does record one.
                if (_items.Any(childItem => childItem.RemoveItem(item)))
                    result = true;
            }
            else if(generateChange)
            {
                Status = PossibleChangeEnum.Unchanged;
                item.Status = PossibleChangeEnum.Removed;
                // Item has changed, we then add it on change, with an emitter and a receiver
                var change = (Item)Clone();
                change.AddItem((IItem)item.Clone(), false);
                _changes.Add(change);
                if (_notifyDelegate != null)
                    _notifyDelegate.Invoke(this);
            }
            return result;
        }

        /// <summary>
        /// Get items from its location
        /// </summary>
        /// <param name="location">Location to check</param>
        /// <param name="strict">True if you want to avoid roots that contain location.</param>
        public IEnumerable<IItem> FindItemFromLocation(String location, bool strict = false)
        {
            List<IItem> results = new List<IItem>();

            if (String.IsNullOrEmpty(location))
                return results;

            if (!String.IsNullOrEmpty(FullLocation))
            {
                if (strict)
                {
                    if(FullLocation == location)
                        results.Add(this);
                }
                else
                {
                    // Prefix match, so "A" also matches "AB" as well as "A/B".
                    if (FullLocation.StartsWith(location))
                        results.Add(this);
                }
            }

            foreach (var item in _items)
                results.AddRange(item.FindItemFromLocation(location, strict));

            return results;
        }

        /// <summary>
        /// Determines whether an element is in the Item or one of its child element.
        /// Use reference to check containment.
        /// </summary>
        /// <param name="item">The object to locate in the Item. The value can be null for reference types.</param>
        /// <returns>returns true if item is found in the Item; otherwise, false.</returns>
        public bool Contains(IItem item)
        {
            if (_items.Contains(item))
                return true;

            // Check in child item
            return _items.Any(childItem => childItem.Contains(item));
        }

        /// <summary>
        /// Remove all item added under this node.
        /// Does not generate any change.
        /// </summary>
        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// Find an item inside this or under this by its identifier
        /// </summary>
        /// <param name="identifier">Identifier to find</param>
        /// <param name="foundItem">Item found</param>
        /// <returns>True if item is found, false otherwise and returned null.</returns>
        public bool TryFindFromIdentifier(Guid identifier, out IItem foundItem)
        {
            if (Identifier.Equals(identifier))
            {
                foundItem = this;
                return true;
            }
            foreach (IItem item in _items)
            {
                if (item.TryFindFromIdentifier(identifier, out foundItem))
                    return true;
            }
            foundItem = null;
            return false;
        }

        /// <summary>
        /// Clone this order
        /// </summary>
        protected void Clone(ref Item target)
        {
            var reference = Reference;
            if (this.Product == null)
            {
                target.Type = Type;
                target.Family = Family;
                target.ListPrice = ListPrice;
                target.Description = Description;
            }
            else
                target.Product = this.Product;
            target.Reference = reference;
            
            target.Identifier = Identifier;
            target.Status = Status;
            target.Location = Location;
            target.FullLocation = FullLocation;
            target.Quantity = Quantity;
            target.Spare = Spare;
            // Copies the effective rate, which may come from the discount group, so the clone
            // fixes that rate explicitly.
            target.DiscountRate = DiscountRate;
        }

        /// <summary>
        /// Clone this item to another item.
        /// </summary>
        /// <returns>Another Item</returns>
        public virtual object Clone()
        {
            var item = new Item();
            Clone(ref item);
            return item;
        }

        /// <summary>
        /// Clone recursively
        /// </summary>
        /// <returns></returns>
        public virtual IItem CloneRecursively()
        {
            var item = (Item)Clone();
            foreach (var layer in _items)
            {
                // AddItem records a change on each cloned layer, so the copy starts with change
                // history unless ClearChanges is called.
                item.AddItem(layer.CloneRecursively());
            }
            return item;
        }

        /// <summary>
        /// Clear changes and do it for all children.
        /// </summary>
        public void ClearChanges()
        {
            _changes.Clear();
            foreach (var item in _items)
                item.ClearChanges();
        }
        #region Serialization
        public bool ShouldSerializeDescription()
        {
            return _description != null;
        }
        #endregion
        #region Callback
        private NotifyItemStatusChangeDelegate _notifyDelegate;
        #endregion
        #region Private
        private void NotifyItemModified()
        {
            // Property edits are only tracked once the item already has a recorded change. Before
            // that, they notify without recording.
            if (_changes.Count > 0)
            {
                Status = PossibleChangeEnum.Modified;
                _changes.Add((IItem)Clone());
            }
            //parent should also be notified
            if (_notifyDelegate != null)
                _notifyDelegate.Invoke(this);
        }
        #endregion
        #region Tools
        private void UpdateDepth()
        {
            foreach (var item in _items.OfType<Item>())
            {
                item.Depth = _depth + 1;
                item.UpdateDepth();
            }
        }
        /// <summary>
        /// Collect in the flattened list all the items inside the given parent.
        /// </summary>
        /// <param name="parentItem">Parent item</param>
        /// <param name="distinctItems">Flattened one</param>
        private void CollectDistinctItems(IItem parentItem, ref Dictionary<string, IItem> distinctItems)
        {
            if (!String.IsNullOrWhiteSpace(parentItem.Reference))
            {
                IItem flattenedItem = null;
                if (!distinctItems.TryGetValue(parentItem.Reference, out flattenedItem))
                {
                    flattenedItem = (IItem)parentItem.Clone();
                    flattenedItem.Location = null;
                    flattenedItem.FullLocation = null;
                    distinctItems.Add(parentItem.Reference, flattenedItem);
                }
                else
                {
                    // Items sharing a reference are merged: quantities and spares are summed, and
                    // the first item found keeps its other values. Items with a blank reference
                    // are skipped, but their children are still visited.
                    flattenedItem.Spare += parentItem.Spare;
                    flattenedItem.Quantity += parentItem.Quantity;
                }
            }
            foreach (var item in parentItem.Items)
            {
                CollectDistinctItems(item, ref distinctItems);
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents an additionnal item that is not mean to be part of the project in a direct way
    /// like option, standard but rather have differents impacts.
    /// </summary>
    public class AdditionnalItemBase : Item, IAdditionnalItem
    {
        public AdditionnalItemBase(Item item)
        {
            // This copies into the argument rather than into this new instance, so the new
            // instance keeps default values.
            Clone(ref item);
        }

        public AdditionnalItemBase() : base()
        {
        }
        /// <summary>
        /// Clone without any link to the inner object
        /// </summary>
        /// <returns>Another object</returns>
        public override object Clone()
        {
            Item item = new AdditionnalItemBase();
            base.Clone(ref item);
            return item;
        }
    }
}
