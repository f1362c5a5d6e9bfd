/*
 * Base for fields whose value is a list of segment configurations. One private list backs
 * Segments, the Segment XML elements, the typed value accessors and SegmentCount. Every setter
 * replaces that list with a fresh copy instead of keeping the caller's sequence.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    public abstract class SegmentListFieldDataModelBase<BaseSegmentType_> : CollectionFieldDataModelBase<BaseSegmentType_>
        ,ISegmentListField<BaseSegmentType_>
        ,ISegmentListField
        where BaseSegmentType_ : class, ISegmentConfiguration
    {
        private List<BaseSegmentType_> _segments = new List<BaseSegmentType_>();
        protected SegmentListFieldDataModelBase() { }

        [XmlIgnore]
        public IEnumerable<BaseSegmentType_> Segments
        {
            get { return _segments; }
            // A null sequence throws, because the List constructor rejects null.
            set { _segments = new List<BaseSegmentType_>(value); }
        }

        [XmlElement("Segment")]
        public object[] SerializableSegmentArray
        {
            get { return _segments.ToArray(); }
            set
            {
                // A null array keeps the current segments, so after deserialization the list is at
                // worst empty and never null.
                if (value != null) _segments = new List<BaseSegmentType_>(value.Cast<BaseSegmentType_>());
            }
        }

        protected override IEnumerable<BaseSegmentType_> GetTypedValue()
        {
            return _segments;
        }

        protected override void SetTypedValue(IEnumerable<BaseSegmentType_> value)
        {
            _segments = new List<BaseSegmentType_>(value);
        }

        public int SegmentCount
        {
            get { return _segments.Count; }
        }
    }
}
