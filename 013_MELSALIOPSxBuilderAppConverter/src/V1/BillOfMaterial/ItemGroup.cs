/*
 * Models a bill-of-material group that holds its own items and nested groups, along with quantity,
 * spare, reference and location values. TotalPrice and DiscountPrice are recomputed on every read
 * by summing each direct item and recursing into each nested ItemGroup. Name, both lists and both
 * totals are excluded from XML. Quantity, Spare, Ref and Location carry no attribute, so they
 * serialize as elements.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial
{
    public class ItemGroup : IItemGroup, IItem
    {
        private List<IItem> _AllItems;
        private List<IItemGroup> _itemGroups;
        private string _name;
        private int _quantity;
        private ushort _spare;
        private string _ref;
        private string _location;

        public ItemGroup()
        {
            // Both lists start empty, so a new group reports 0 for both totals.
            ItemGroups = new List<IItemGroup>();
            _AllItems = new List<IItem>();
        }

        [XmlIgnore]
        public List<IItem> Items
        {
            get { return _AllItems; }
            set { _AllItems = value; }
        }

        [XmlIgnore]
        public List<IItemGroup> ItemGroups
        {
            get { return _itemGroups; }
            set { _itemGroups = value; }
        }

        [XmlIgnore]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlIgnore]
        public double TotalPrice
        {
            get
            {
                double total = 0d;
                foreach (IItem item in _AllItems)
                {
                    // The 'as Item' cast yields null for any item that is not an Item, and reading
                    // its price then throws; so Items must hold only Item instances for the totals
                    // to work.
                    total += (item as Item).TotalPrice;
                }
                // OfType skips nested groups that are not ItemGroup, so they add nothing to the
                // total; recursion goes as deep as the nesting.
                foreach (ItemGroup group in ItemGroups.OfType<ItemGroup>())
                    total += group.TotalPrice;
                return total;
            }
        }

        [XmlIgnore]
        public double DiscountPrice
        {
            get
            {
                double total = 0d;
                foreach (IItem item in _AllItems)
                {
                    total += (item as Item).DiscountPrice;
                }
                foreach (ItemGroup group in ItemGroups.OfType<ItemGroup>())
                    total += group.DiscountPrice;
                return total;
            }
        }

        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        public ushort Spare
        {
            get { return _spare; }
            set { _spare = value; }
        }

        public string Ref
        {
            get { return _ref; }
            set { _ref = value; }
        }

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }
    }
}
