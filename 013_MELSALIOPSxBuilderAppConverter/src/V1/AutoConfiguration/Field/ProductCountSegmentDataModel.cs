/*
 * Describes one numbered segment of a per-segment count list: its index, a global channel count, a
 * module kind and the IProductCount entries added to it. Index and GlobalModuleKind are XML
 * attributes, and the entries are written as ChannelCount elements. GlobalChannelCount has no XML
 * attribute, so XmlSerializer writes it as an element by default.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    public class ProductCountSegmentDataModel : Product.ScopedObjectBase, IProductCountListPerSegment
    {
        private string _moduleKind;
        private int _index = 0;
        private List<IProductCount> _channelCounts = new List<IProductCount>();
        private int _channelCount = 0;

        /// <summary>
        /// Unlike the Index setter, this constructor does not reject values below 1.
        /// </summary>
        public ProductCountSegmentDataModel(int index)
        {
            this._index = index;
        }

        private ProductCountSegmentDataModel()
        {
        }


        [XmlAttribute]
        public int Index
        {
            get { return _index; }
            set
            {
                // Segments are numbered from 1; any value below 1, including the field's default
                // of 0, is rejected when it arrives through this property, for example during
                // deserialization.
                if (value < 1)
                    throw new InvalidOperationException(string.Format("Invalid segment index : {0}", value));
                _index = value;
            }
        }

        public int GlobalChannelCount
        {
            get { return _channelCount; }
            set { _channelCount = value; }
        }

        [XmlAttribute("GlobalModuleKind")]
        public string GlobalModuleKind
        {
            get { return _moduleKind; }
            set { _moduleKind = value; }
        }

        public void AddCount(IProductCount channelCount)
        {
            _channelCounts.Add(channelCount);
        }

        [XmlIgnore]
        public IReadOnlyList<IProductCount> ChannelCounts
        {
            get
            {
                return _channelCounts;
            }
        }

        [XmlElement("ChannelCount")]
        public object[] SerializableCategories
        {
            get { return _channelCounts.ToArray(); }
            // Replaces every entry with the array's items; an element that is not an IProductCount
            // makes the cast throw.
            set { _channelCounts = new List<IProductCount>(value.Cast<IProductCount>()); }
        }
    }
}
