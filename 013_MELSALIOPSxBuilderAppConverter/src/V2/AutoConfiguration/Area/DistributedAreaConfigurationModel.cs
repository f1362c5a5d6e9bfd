using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Area
{
    [XmlType("Distributed")]
    public class DistributedAreaConfigurationModel : AreaModelBase, IDistributedAreaConfiguration
    {
        /// <summary>
        /// -1 marks the count as not yet known; the getter computes and caches it on first read.
        /// </summary>
        int _segmentCount = -1;

        #region "Initialization"

        /// <summary>
        /// Constructor
        /// </summary>
        public DistributedAreaConfigurationModel(IAreaDefinition definition) : base(definition) { }

        /// <summary>
        /// Parameterless constructor used for XML deserialization; it takes the "Distributed" area
        /// definition from the catalog.
        /// </summary>
        public DistributedAreaConfigurationModel()
            : base(CatalogManager.Instance.GetCatalog<PACCatalog>().GetAreaMetaModelFrom("Distributed"))
        {
        }
        #endregion

        #region "Segment handling"

        /// <summary>
        /// CU Segments Count
        /// </summary>
        [XmlIgnore]
        public int SegmentCount
        {
            get
            {
                if (_segmentCount != -1) return _segmentCount;

                // we take the first channel package segment list field found as the way to know
                var listField = Fields.Values.FirstOrDefault(field => field.Association.MetaModel.Interface == typeof(IChannelPackageSegmentListField));

                if (listField != null)
                {
                    ISegmentListField slf = listField as ISegmentListField;
                    // The field is expected to implement ISegmentListField; otherwise the count
                    // stays -1 in release builds and is recomputed on the next read.
                    Debug.Assert(slf != null);
                    _segmentCount = slf.SegmentCount;
                }
                else
                {
                    _segmentCount = 1;
                }

                return _segmentCount;
            }

            private set
            {
                _segmentCount = value;
            }

        }



        /// <summary>
        /// True is segment count is lower than max allowed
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
        /// True is segment count is greater than 1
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
        /// Adds a segment to the CU (no name treatment)
        /// </summary>
        public void AddSegment()
        {
            int segmentCount = SegmentCount;
            Debug.Assert(CanAddSegment);

            foreach (var fieldSegmentList in Fields.Values.OfType<ISegmentListField>())
            {
                // the ICableSegmentListField will handle the segment allocation
                // for some specific fields
                if (fieldSegmentList is ICableSegmentListField && fieldSegmentList.SegmentCount == AreaDefinition.MaximumSegmentCount - 1)
                {
                    continue;
                }

                fieldSegmentList.AddNewSegment();
            }

            // The cached count is raised only after every list has grown, keeping CanAddSegment
            // consistent with the fields.
            SegmentCount = segmentCount + 1;
        }

        /// <summary>
        /// Removes a segment from the CU (the last segment of each segment list is removed)
        /// </summary>
        /// <param name="index">index of the segment</param>
        public void RemoveSegment(int index)
        {
            int segmentCount = SegmentCount;
            Debug.Assert(CanRemoveSegment);

            foreach (var fieldSegmentList in Fields.Values.OfType<ISegmentListField>())
            {
                // The index is not used; every list loses its last segment whatever index is
                // passed.
                fieldSegmentList.RemoveLastSegment();
            }

            SegmentCount = segmentCount - 1;
        }

        /// <summary>
        /// Removes the last segment from the CU
        /// </summary>
        public void RemoveLastSegment()
        {
            RemoveSegment(SegmentCount - 1);
        }

        #endregion

        #region "Copy"

        /// <summary>
        /// Realization of AreaModelBase abstract Duplicate method
        /// </summary>
        /// <returns>a copy of this area</returns>
        public override IAreaConfiguration Duplicate()
        {
            DistributedAreaConfigurationModel other = new DistributedAreaConfigurationModel(this.AreaDefinition);
            // CopyTo takes a base-class ref, so the copy is passed through a base-typed local.
            AreaModelBase otherAm = other;
            this.CopyTo(ref otherAm);
            return other;
        }
        #endregion
    }
}
