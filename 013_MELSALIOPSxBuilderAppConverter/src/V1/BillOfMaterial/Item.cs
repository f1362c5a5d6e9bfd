/*
 * Models one bill-of-material line, built from a configured module, STB module, rack or accessory,
 * or copied from another item, and written to XML as attributes. The module and rack constructors
 * set the item's own fields first and then call AddAccessories. AddAccessories merges each
 * accessory into the subgroup if there is one, else the group, either adding a new accessory item
 * or raising the quantity of the existing one. Totals and discount prices are computed on every
 * read from quantity, spare, unit price and rate. Group links are not serialized; the group name
 * properties fall back to stored strings when no group object is attached.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial
{
    /// <summary>
    /// XmlInclude lets the serializer write and read UserItem instances wherever an Item is
    /// expected.
    /// </summary>
    [Serializable, XmlType("Item"), XmlInclude(typeof(UserItem))]
    public class Item : IBOMItem, IItem
    {
        #region Members

        public Item()
        {
        }

        public Item(ItemGroup group, ItemGroup subGroup)
        {
            _group = group;
            _subGroup = subGroup;
        }

        /// <summary>
        /// Copies the group links and the listed fields only; TopologicAddress, Name, UnitPrice,
        /// ItemGroups and Items keep their defaults in the copy.
        /// </summary>
        public Item(Item i) : this(i.Group, i.SubGroup)
        {
            #region Fields

            Ref = i.Ref;
            MaterialType = i.MaterialType;
            Quantity = i.Quantity;
            Spare = i.Spare;
            Description = i.Description;
            Location = i.Location;
            DiscountRate = i.DiscountRate;
            DiscountPrice = i.DiscountPrice;
            HardenDiscountRate = i.HardenDiscountRate;

            #endregion
        }

        /// <summary>
        /// Makes a single module entry with no spare. TopologicAddress must be set before
        /// AddAccessories, because each accessory copies it from this item as its owner.
        /// </summary>
        public Item(ItemGroup group, ItemGroup subGroup, string location, IConfModule module, string topologicAddress) : this(group, subGroup)
        {
            #region Fields

            Ref = module.Ref;
            MaterialType = "Module";
            Quantity = 1;
            Spare = 0;
            Description = module.Description;
            Location = location;
            TopologicAddress = topologicAddress;

            #endregion

            #region Accessories

            AddAccessories(group, subGroup, location, module);

            #endregion
        }

        /// <summary>
        /// Same steps as the IConfModule constructor, taking the reference and description from an
        /// IConfSTBModule.
        /// </summary>
        public Item(ItemGroup group, ItemGroup subGroup, string location, IConfSTBModule module, string topologicAddress) : this(group, subGroup)
        {
            #region Fields

            Ref = module.Ref;
            MaterialType = "Module";
            Quantity = 1;
            Spare = 0;
            Description = module.Description;
            Location = location;
            TopologicAddress = topologicAddress;

            #endregion

            #region Accessories

            AddAccessories(group, subGroup, location, module);

            #endregion
        }

        /// <summary>
        /// Unlike the module constructors, the description comes from the caller rather than from
        /// the rack.
        /// </summary>
        public Item(ItemGroup group, ItemGroup subGroup, string location, Conf_Rack rack, string description, string topologicAddress) : this(group, subGroup)
        {
            #region Fields

            Ref = rack.Ref;
            MaterialType = "Rack/Drop";
            Quantity = 1;
            Spare = 0;
            Description = description;
            Location = location;
            TopologicAddress = topologicAddress;

            #endregion

            #region Accessories

            AddAccessories(group, subGroup, location, rack);

            #endregion
        }

        /// <summary>
        /// The accessory takes its topologic address from the owning item. The quantity of 1 is
        /// replaced by the accessory's own quantity when AddAccessories creates it.
        /// </summary>
        public Item(ItemGroup group, ItemGroup subGroup, string location, Conf_Accessory accessory, Item owner) : this(group, subGroup)
        {
            #region Fields

            Ref = accessory.Ref;
            MaterialType = "Accessory";
            Quantity = 1;
            Spare = 0;
            Description = accessory.Description;
            Location = location;
            TopologicAddress = owner.TopologicAddress;

            #endregion
        }

        /// <summary>
        /// Merges accessories by Ref into one entry per group. Example: if the target group already
        /// holds an accessory named "A" with quantity 2 and the product lists "A" with quantity 3,
        /// that entry becomes 5 and nothing new is added. Each accessory is cast to Conf_Accessory,
        /// so any other element type throws InvalidCastException.
        /// </summary>
        public void AddAccessories<GenericProduct>(ItemGroup group, ItemGroup subGroup, string location, GenericProduct product)
            where GenericProduct : IItemWithConfAccessory
        {
            #region Checking Accessories...

            if (product.Accessories != null)
            {
                foreach (var access in product.Accessories)
                {
                    #region Searching Accessory in ItemGroup...

                    var acc = (Conf_Accessory)access;

                    // Accessories go into the subgroup when one is given, so they sit beside the
                    // item that owns them.
                    ItemGroup parent = subGroup != null ? subGroup : group;

                    // Matches on Name, not Ref; Name is set to the Ref below, which is what lets
                    // later accessories find this entry.
                    Item accessory = parent.Items.FirstOrDefault(candidate => candidate.Name == acc.Ref) as Item;

                    #endregion

                    #region If not exists creating ItemGroup...

                    if (accessory == null)
                    {
                        #region Adding Accessory...

                        accessory = new Item(group, subGroup, location, acc, this);
                        accessory.Quantity = acc.Quantity;
                        // Storing the Ref as Name makes this entry the match for later accessories
                        // with the same Ref.
                        accessory.Name = acc.Ref;
                        parent.Items.Add(accessory);

                        #endregion
                    }
                    else
                    {
                        #region Updating Accessory...

                        // An existing entry only gains quantity; its owner, location and topologic
                        // address stay as first set.
                        accessory.Quantity += acc.Quantity;

                        #endregion
                    }

                    #endregion
                }
            }

            #endregion
        }

        #endregion


        #region Attibutes

        ItemGroup _group = null;
        [XmlIgnore]
        public ItemGroup Group
        {
            get { return _group; }
            set { _group = value; }
        }

        ItemGroup _subGroup = null;
        [XmlIgnore]
        public ItemGroup SubGroup
        {
            get { return _subGroup; }
            set { _subGroup = value; }
        }

        string _groupName = null;
        [XmlAttribute]
        public string GroupName
        {
            // Reads the linked group's name when there is one, otherwise the value restored from
            // the XML attribute.
            get { return _group != null ? _group.Name : _groupName; }
            set { _groupName = value; }
        }

        string _subGroupName = null;
        [XmlAttribute]
        public string SubGroupName
        {
            // Same fallback as GroupName, for the subgroup.
            get { return SubGroup != null ? _subGroup.Name : _subGroupName; }
            set { _subGroupName = value; }
        }

        string _topologicAddress = null;
        [XmlIgnore]
        public string TopologicAddress
        {
            get { return _topologicAddress; }
            set { _topologicAddress = value; }
        }

        [XmlAttribute]
        public string Ref { get; set; }

        [XmlAttribute]
        public string MaterialType { get; set; }

        [XmlAttribute]
        public int Quantity { get; set; }

        [XmlAttribute]
        public ushort Spare { get; set; }

        [XmlIgnore]
        public int TotalQuantity
        {
            // Spare units are billed with the ordered ones: Quantity 4 and Spare 1 give 5.
            get { return Spare + Quantity; }
        }

        double _UnitPrice;
        [XmlAttribute]
        public virtual double UnitPrice
        {
            get { return _UnitPrice; }
            set { _UnitPrice = value; }
        }

        [XmlAttribute]
        public double TotalPrice
        {
            // Example: UnitPrice 10 with TotalQuantity 5 gives 50. The setter ignores its value,
            // so the total always follows unit price and quantities.
            get { return UnitPrice * TotalQuantity; }
            set { }
        }

        [XmlAttribute]
        public string Description { get; set; }

        [XmlAttribute]
        public string Location { get; set; }

        [XmlIgnore]
        public string ParentLocation
        {
            // Only an item that sits in a subgroup has a parent location, which is the name of the
            // outer group.
            get { return (SubGroup != null) ? Group.Name : null; }
        }

        [XmlIgnore]
        public virtual double DiscountRate { get; set; }

        [XmlIgnore]
        public double HardenDiscountRate { get; set; }

        [XmlAttribute]
        public double DiscountPrice
        {
            get
            {
                // DiscountRate is a percentage: a TotalPrice of 50 with a rate of 20 gives 50 × (1
                // − 0.2) = 40. A rate of 0 leaves the price unchanged.
                return TotalPrice * (1 - DiscountRate / 100);
            }
            set { }
        }

        [XmlIgnore]
        public List<IItemGroup> ItemGroups { get; set; }

        [XmlIgnore]
        public List<IItem> Items { get; set; }

        string _name = null;
        [XmlIgnore]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion
    }
}
