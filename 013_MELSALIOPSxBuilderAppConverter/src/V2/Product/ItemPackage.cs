/*
 * Represents a catalog item packaged with a quantity, an optional user filter and nested packages,
 * shaped for XML serialization. During deserialization the Reference, Family and CatalogName
 * attributes may arrive in any order. Each setter records its part and calls GetItemFromCatalog,
 * which looks up the item only once a pending reference, a family and a catalog name are all
 * known, then clears the pending reference. Setting Item sets Family to the item's runtime type
 * name, and a Family that contradicts an existing item is rejected. SerializedItems and
 * SerializedUserFilter expose the interface-typed members to the serializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    [XmlType("Package")]
    public class ItemPackage : CatalogIdentifierBase, IItemPackage
    {
        /// <summary>
        /// Nested packages in insertion order, exposed through Items and SerializedItems.
        /// </summary>
        private List<IItemPackage> _items = new List<IItemPackage>();

        private IDynamicPropertyList _item;
        private int _quantity = 1;
        private string _family;
        private IUserFilter _filter;

        /// <summary>
        /// A reference read from XML but not yet resolved to an item; it is cleared after each
        /// lookup attempt.
        /// </summary>
        private string _deserializedReference = null;

        [XmlIgnore]
        public IDynamicPropertyList Item
        {
            get
            {
                return _item;
            }
            set
            {
                if (value == null)
                {
                    _item = null;
                    _family = null;
                }
                else
                {
                    _item = value;
                    // Family follows the item's runtime type name, and GetItemFromCatalog passes
                    // that name as the family when it looks an item up.
                    _family = value.GetType().Name;
                }
            }
        }

        /// <summary>
        /// With a default of 1, the serializer can omit the attribute for single items; a value
        /// below 1 only trips a debug assertion.
        /// </summary>
        [XmlAttribute, System.ComponentModel.DefaultValue(1)]
        public virtual int Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                System.Diagnostics.Debug.Assert(value > 0);
                _quantity = value;
            }
        }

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

                // Reference maybe got set before the catalog name
                if (Item == null)
                    GetItemFromCatalog();
            }
        }

        [XmlAttribute]
        public string Family
        {
            get
            {
                return _family;
            }
            set
            {
                System.Diagnostics.Debug.Assert(value != null);

                // When an item is present the value is only checked against the item's type name,
                // so reading back a serialized package leaves its item in place.
                if (Item != null)
                {
                    if (Item.GetType().Name != value)
                        throw new InvalidOperationException("Specified family does not match with the packaged item.");
                }
                else
                {
                    _family = value;
                    GetItemFromCatalog();
                }
            }
        }

        [XmlAttribute]
        public string Reference
        {
            get
            {
                // Read from the item's 'Reference' property rather than stored, so it is null
                // until an item is resolved.
                return Item != null ?  Item.GetPropertyValue("Reference") : null ;
            }
            set
            {
                // Blank values are ignored, leaving any earlier pending reference or item
                // unchanged.
                if (String.IsNullOrWhiteSpace(value))
                    return;

                _deserializedReference = value.Trim();
                GetItemFromCatalog();
            }
        }

        [XmlIgnore]
        public IUserFilter Filter
        {
            get => _filter;
            set => _filter = value;
       }

        /// <summary>
        /// Typed as object so XmlSerializer can handle the interface-typed Filter through the
        /// concrete UserFilter type; null leaves Filter unchanged, and a value that is not an
        /// IUserFilter throws on the cast.
        /// </summary>
        [XmlElement, XmlElement(Type = typeof(UserFilter))]
        public object SerializedUserFilter
        {
            get
            {
                return this.Filter;
            }
            set
            {
                if (value != null)
                    this.Filter = (IUserFilter)value;
            }
        }

        [XmlIgnore]
        public IEnumerable<IItemPackage> Items
        {
            get
            {
                return _items;
            }
        }

        [XmlElement("Items"), XmlElement(Type = typeof(ItemPackage))]
        public object[] SerializedItems
        {
            get
            {
                return this.Items.ToArray();
            }
            set
            {
                // Appends to the existing list rather than replacing it; every element must
                // implement IItemPackage or the Cast throws.
                if (value != null)
                    foreach (var i in value.Cast<IItemPackage>())
                        this.AddPackage(i);
            }
        }

        // This method clears the child items
        public void Clear()
        {
            _items.Clear();
        }

        // This method adds an item package
        public void AddPackage(IItemPackage package)
        {
            System.Diagnostics.Debug.Assert(package != null);
            _items.Add(package);
        }

        public void RemovePackage(IItemPackage package)
        {
            System.Diagnostics.Debug.Assert(package != null);
            _items.Remove(package);
        }


        /// <summary>
        /// Unchecked cast of Item: it throws InvalidCastException when the item is not a TType, and
        /// gives null for a reference type when no item is set.
        /// </summary>
        public TType Cast<TType>()
        {
            return (TType)(object)Item;
        }

        // Method to retrieve the corresponding item from the catalog
        private void GetItemFromCatalog()
        {
            // All three pieces are required; otherwise nothing happens until a later setter calls
            // this again.
            if (_deserializedReference != null && Family != null && CatalogName != null)
            {
                ICatalog catalog = CatalogManager.Instance.GetCatalog(CatalogName);

                if (catalog == null)
                {
                    ApplicationContext.Logger.Error($"Catalog '{CatalogName}' does not exist.");
                }
                else
                {
                    // The catalog's family is copied before the lookup, so it is kept even when
                    // the item is not found.
                    CatalogFamily = catalog.Family;

                    // Try to get the corresponding item from the catalog with family.
                    IDynamicPropertyList item = catalog.GetObjectFromReference(_deserializedReference, Family);
                    // Assigning through Item also resets Family to the found type's name, or to
                    // null when the lookup fails.
                    Item = item;

                    if (item == null)
                    {
                        ApplicationContext.Logger.Error($"Item {_deserializedReference} was not found in the catalog");
                    }
                }

                // Cleared whether or not the lookup worked, so later CatalogName or Family
                // assignments do not repeat it; a missing catalog also ends here with Item still
                // null.
                _deserializedReference = null;
            }
        }

        public object Clone()
        {
            // Item is set before Family, so the Family setter only validates. No pending reference
            // is copied, so setting Family or CatalogName never starts a lookup. Item and Filter
            // are shared by reference, while nested packages are cloned recursively.
            ItemPackage package = new ItemPackage();

            package.Item = Item;
            package.Quantity = Quantity;

            package.Family = Family;
            package.CatalogFamily = CatalogFamily;
            package.CatalogName = CatalogName;
            package.Filter = Filter;

            foreach (IItemPackage embeddedItem in Items)
                package.AddPackage((IItemPackage)embeddedItem.Clone());

            return package;
        }


        /// <summary>
        /// Deep search item packages
        /// Remove those item which refers to an undefined product item.
        /// (When for example, a product can only be defined when a non empty reference is given.)
        /// </summary>
        public void RemoveEmptyReference()
        {
            // Iterates over a copy so entries can be removed from _items during the loop; a child
            // without an item is dropped with its nested packages, and the others are cleaned
            // recursively.
            var items = _items.ToArray();
            for (int i = 0; i < items.Length; i++)
            {
                var item = items[i];

                if (item.Item == null)
                {
                    _items.Remove(item);
                }
                else
                {
                    item.RemoveEmptyReference();
                }
            }
        }
    }
}
