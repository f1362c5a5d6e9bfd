/*
 * A serializable package tying one catalog item to a quantity, an optional user filter and nested
 * child packages, forming a tree. The item itself is not serialized. On load, the Reference,
 * Family and CatalogName attributes are each stored, and their setters call GetItemFromCatalog,
 * which resolves the item once all three are known. Child packages are kept ordered by their
 * item's DisplayOrder, and each add drops children without an item. Clone copies the package and
 * recursively clones its children.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using MELSALIO.Common.Interface.Catalog;
    using MELSALIO.Common.ProductCatalog.Catalog;
    using MELSALIO.Common.Utilities;
    using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
    using MELSALIO.PSxBuilder.Interface.Product;
    using System.Xml.Serialization;
    using MELSALIO.Common.Interface.Product;
    
    [XmlType("Package")]
    public class ItemPackage : CatalogIdentifierBase, IItemPackage, ICloneable
    {
        /// <summary>
        /// Child packages; SortReferences replaces this list with a new, filtered and ordered one.
        /// </summary>
        private List<IItemPackage> _items = new List<IItemPackage>();

        /// <summary>
        /// Starts at 1, so a load that omits the Quantity attribute yields 1.
        /// </summary>
        private int _quantity = 1;

        private IDynamicPropertyList _item;
        private string _family;



        #region deserialized fields
        
        /// <summary>
        /// Reference read from XML, held until Family and CatalogName are also known;
        /// GetItemFromCatalog clears it after each attempt.
        /// </summary>
        private string _deserializedReference;

        #endregion

        #region IItemPackage Members
        [XmlIgnore]
        public IDynamicPropertyList Item
        {
            get
            {
                return _item;
            }

            set
            {
                // Clearing the item also clears the family, so Family stays null until a new item
                // or family is set.
                if (value == null)
                {
                    _item = null;
                    _family = null;
                    return;
                }
                _item = value;
                // The family is the item's runtime class name, which the Family setter compares
                // against.
                _family = value.GetType().Name;
            }
        }

        /// <summary>
        /// With DefaultValue(1), the serializer omits the attribute when the quantity is 1, and the
        /// field initializer restores 1 on load.
        /// </summary>
        [DefaultValue(1)]
        [XmlAttribute]
        public virtual int Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }


        #endregion

        #region Catalog Identifier
        [XmlAttribute]
        public override string CatalogName
        {
            get
            {
                return base.CatalogName;
            }
            set
            {
                base.CatalogName = value;
                // Only a package without an item tries a lookup; a package that already has an
                // item keeps it when the catalog name changes.
                if (Item==null)
                {
                    GetItemFromCatalog();
                }
                
            }
        }

        #endregion

        #region IItemFamily Members

        [XmlAttribute]
        public string Family
        {
            get
            {
                return _family;
            }
            set
            {
                // A value equal to the item's class name is accepted and changes nothing; any
                // other value throws.
                if (Item != null)
                {
                    if (Item.GetType().Name != value)
                    {
                        throw new InvalidOperationException("Specified family does not match with the packaged item.");
                    }
                }
                else
                {
                    // If item is not affected yet, get item if deserialized reference is provided
                    _family = value;
                    // The lookup succeeds only if a reference and a catalog name were already set;
                    // otherwise it waits for those setters.
                    GetItemFromCatalog();
                }
            }
        }

        [XmlAttribute]
        public string Reference
        {
            get
            {
                if (Item == null)
                {
                    return null;
                }

                return Item.GetPropertyValue("Reference"); 
            }
            set
            {
                // Blank values are ignored; others are trimmed, so " X1 " is looked up as "X1".
                if (string.IsNullOrWhiteSpace(value))
                {
                    return;
                }
                _deserializedReference = value.Trim();

                // Runs even when an item is already set, so once family and catalog name are
                // known, a new reference replaces the item.
                GetItemFromCatalog();
            }
        }

        #endregion

        [XmlIgnore]
        public IUserFilter Filter { get; set; }

        /// <summary>
        /// The typed XmlElement tells the serializer that this object-typed property holds a
        /// UserFilter.
        /// </summary>
        [XmlElement(typeof(UserFilter))]
        [XmlElement]
        public object SerializedUserFilter
        {
            get { return Filter;  }

            set
            {
                if (value == null) return;
                // A value that is not an IUserFilter raises InvalidCastException.
                Filter = (IUserFilter)value;
            }
        }

        // Child Sub profiles
        [XmlIgnore]
        public IEnumerable<IItemPackage> Items
        {
            get
            {
                return _items;
            }
        }
 
        [XmlElement("Items")]
        [XmlElement(typeof (ItemPackage))]
        public object[] SerializedItems
        {
            get { return Items.ToArray(); }

            set
            {
                if (value == null) return;
                // Each child goes through AddPackage, so the children end up sorted and any child
                // left without an item is dropped.
                foreach (IItemPackage subProfile in value.Cast<IItemPackage>())
                {
                    AddPackage(subProfile);
                }
            }
        }

        public void Clear()
        {
            _items.Clear();
        }

        public void AddPackage(IItemPackage package)
        {
            _items.Add(package);

            // Sorting also drops children whose Item is null, including the one just added, so
            // adding a package with no item leaves the list unchanged.
            SortReferences();
        }

        public void RemovePackage(IItemPackage package)
        {
            _items.Remove(package);
        }

        public TType Cast<TType>()
        {
            // Plain cast of the item, which throws InvalidCastException when the item is of
            // another type.
            return (TType) Item;
        }

        private void GetItemFromCatalog()
        {
            // Runs only once all three values are known, so the serializer may set Reference,
            // Family and CatalogName in any order.
            if (_deserializedReference != null && Family != null && CatalogName != null)
            {
                ICatalog catalog = CatalogManager.Instance.GetCatalog(CatalogName);

                // A missing catalog leaves Item unchanged, but the pending reference is still
                // cleared below.
                if (catalog == null)
                {
                    // Catalog does not exist.
                    ApplicationContext.Logger.Error(string.Format(@"Catalog '{0}' does not exist.", CatalogName));
                }
                else
                {
                    CatalogFamily = catalog.Family;

                    IDynamicPropertyList item = catalog.GetObjectFromReference(_deserializedReference, Family);

                    // Assigning through the property resets Family to the item's class name, or to
                    // null when the lookup finds nothing.
                    Item = item;

                    if (item == null)
                    {
                        // Reference not found
                        ApplicationContext.Logger.Error(string.Format("Item {0} was not found in the catalog", _deserializedReference));
                    }
                }

                // Cleared whether or not the lookup succeeded, so later setters do not retry the
                // same reference.
                _deserializedReference = null;
            }
        }

        public object Clone()
        {
            // The initializer order matters. Item is set before Family so the family check passes,
            // and before CatalogName so no catalog lookup runs. The filter object is shared with
            // the original rather than copied.
            ItemPackage clone = new ItemPackage
                                    {
                                        Item = Item, 
                                        Quantity = Quantity,
                                        Family = Family,
                                        CatalogFamily = CatalogFamily,
                                        CatalogName = CatalogName,
                                        Filter = Filter,
                                        
                                    };

            // Iterate on each sub item
            foreach (IItemPackage subItem in Items)
            {
                // Each child is cloned and added through AddPackage, which re-sorts the children
                // and drops any without an item.
                clone.AddPackage((IItemPackage)subItem.Clone());
            }

            return clone;
        }

        public void RemoveEmptyReference()
        {
            // Iterates over a snapshot so that removing during the loop is allowed; kept children
            // are cleaned recursively.
            foreach (IItemPackage itemPackage in _items.ToArray())
            {
                if (itemPackage.Item == null)
                {
                    _items.Remove(itemPackage);
                }
                else
                {
                    itemPackage.RemoveEmptyReference();
                }
            }
        }

        public void SortReferences()
        {
            // OrderBy is stable, so children with equal DisplayOrder keep their relative order.
            _items = _items.Where(i => i.Item != null).OrderBy(i => i.Item.DisplayOrder).ToList();
        }
    }
}
