/*
 * Stores a count-list field, XML type CountList, as a list of IProductCount entries written as
 * repeated ProductCount elements. The XML array setter and SetTypedValue both replace the list
 * with a fresh copy. ChannelCounts and GetTypedValue return the same list instance, not a copy.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    [XmlType("CountList")]
    public class ProductCountListFieldDataModel : CollectionFieldDataModelBase<IProductCount>
        ,IProductCountListField
    {
        /// <summary>
        /// Starts null, so ChannelCounts and GetTypedValue return null until a value has been set.
        /// </summary>
        private List<IProductCount> _channelCounts = null;

        private ProductCountListFieldDataModel() { }

        [XmlIgnore]
        public IReadOnlyList<IProductCount> ChannelCounts
        {
            get
            {
                return _channelCounts;
            }
        }

        [XmlElement("ProductCount")]
        public object[] SerializableValues
        {
            get
            {
                return _channelCounts.ToArray();
            }
            set
            {
                // A missing array becomes an empty list, so after deserialization the list is
                // never null.
                if(value != null)
                    _channelCounts = new List<IProductCount>(value.Cast<IProductCount>());
                else
                    _channelCounts = new List<IProductCount>();
            }
        }

        protected override IEnumerable<IProductCount> GetTypedValue()
        {
            return _channelCounts;
        }

        protected override void SetTypedValue(IEnumerable<IProductCount> value)
        {
            // A null sequence throws here, because the List constructor rejects null.
            _channelCounts = new List<IProductCount>(value);
        }
    }
}
