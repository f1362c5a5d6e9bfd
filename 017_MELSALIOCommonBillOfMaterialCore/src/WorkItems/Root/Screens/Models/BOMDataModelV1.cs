/*
 * Stores the bill-of-material items that XML serialization writes as repeated "item" elements
 * under a "Materials" root. ItemList is the serialized view and Items is the code view, and both
 * read and replace one shared backing list.
 */
using MELSALIO.Common.Utilities;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    [XmlRoot("Materials")]
    public class BOMDataModelV1 : DataModelBase
    {
        private List<BOMItemDataModelV1> _items = new List<BOMItemDataModelV1>();

        public BOMDataModelV1(){ }

        [XmlElement("item")]
        public List<BOMItemDataModelV1> ItemList
        {
            get => _items;
            set => Items = value;
        }

        [XmlIgnore]
        public IEnumerable<BOMItemDataModelV1> Items
        {
            get => _items;
            set
            {
                // The list instance is kept and only its contents change, so a null value leaves
                // it empty.
                _items.Clear();

                if (value == null)
                    return;

                _items.AddRange(value);
            }
        }
    }
}
