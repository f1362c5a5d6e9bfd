/*
 * Configures a distributed area whose fields are split into segments that are added and removed
 * together. The segment count is read once from the channel package segment list field, or set to
 * 1 when there is no such field. After that it is tracked here by AddSegment and RemoveSegment,
 * which also grow or shrink each segment list field. The area definition supplies the maximum
 * segment count, and Duplicate copies the model onto a new one that shares that definition.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    /// <summary>
    /// Data model class for Distributed IO module definition
    /// </summary>
    [XmlType("Distributed")]
    public class DistributedAreaConfigurationModel : AreaModelBase, IDistributedAreaConfiguration
    {
        #region Constructors

        public DistributedAreaConfigurationModel(IAreaDefinition definition) : base(definition)
        {
        }

        /// <summary>
        /// The parameterless constructor takes the Distributed area definition from the PAC
        /// catalog.
        /// </summary>
        public DistributedAreaConfigurationModel()
            : base(CatalogManager.Instance.GetCatalog<PACCatalog>().GetAreaMetaModelFrom("Distributed"))
        {
        }

        #endregion

        #region IDistributedAreaConfiguration Members

        /// <summary>
        /// -1 marks the count as not yet read from the fields.
        /// </summary>
        private int _segmentCount = -1;

        [XmlIgnore]
        public int SegmentCount
        {
            get
            {
                if (_segmentCount == -1)
                {
                    // The field is found by its definition's interface type and then read through
                    // ISegmentListField.
                    var channelSegmentListField = Fields.Values.FirstOrDefault(field => field.Association.MetaModel.Interface == typeof(IChannelPackageSegmentListField));
                    if (channelSegmentListField != null)
                    {
                        var segmentListField = channelSegmentListField as ISegmentListField;
                        _segmentCount = segmentListField.SegmentCount;
                    }
                    else
                    {
                        _segmentCount = 1;
                    }
                }
                return _segmentCount;
            }
            private set
            {
                _segmentCount = value;
            }
        }

        /// <summary>
        /// Check if user can add a new FIPIO channels group
        /// </summary>
        [XmlIgnore]
        public bool CanAddSegment
        {
            get
            {
                return SegmentCount < AreaDefinition.MaximumSegmentCount;
            }
        }

        /// <summary>
        /// Check if user can remove a FIPIO channels group
        /// </summary>
        [XmlIgnore]
        public bool CanRemoveSegment
        {
            get
            {
                return SegmentCount > 1;
            }
        }

        /// <summary>
        /// Adds a new FIPIO channels group
        /// </summary>
        public void AddSegment()
        {
            int segmentCount = SegmentCount;
            foreach (var segmentListField in Fields.Values.OfType<ISegmentListField>())
            {
                // Cable segment lists already holding one fewer than the maximum are not grown,
                // while every other segment list gets a new segment. Example: with a maximum of 4,
                // a cable list holding 3 stays at 3.
                if (!(segmentListField is ICableSegmentListField) || segmentListField.SegmentCount != (AreaDefinition.MaximumSegmentCount - 1))
                    segmentListField.AddNewSegment();
            }
            // The new count comes from the value cached before the loop, not from any field.
            SegmentCount = segmentCount + 1;
        }

        /// <summary>
        /// Remove an existing FIPIO channels group at specific index
        /// </summary>
        /// <param name="index">Index of the group to remove from the collection</param>
        public void RemoveSegment(int index)
        {
            int segmentCount = SegmentCount;
            foreach (var segmentListField in Fields.Values.OfType<ISegmentListField>())
            {
                // Each segment list field drops its last segment. Neither this method nor
                // AddSegment checks the limits; CanRemoveSegment and CanAddSegment report them.
                segmentListField.RemoveLastSegment();
            }
            SegmentCount = segmentCount - 1;
        }

        public void RemoveLastSegment()
        {
            RemoveSegment(SegmentCount - 1);
        }

        public override IAreaConfiguration Duplicate()
        {
            var areaModelBase = new DistributedAreaConfigurationModel(AreaDefinition);
            // CopyTo takes an AreaModelBase by ref, so the new model is passed through a variable
            // of that type.
            AreaModelBase newModel = areaModelBase;
            CopyTo(ref newModel);
            return areaModelBase;
        }

        #endregion
    }
}
