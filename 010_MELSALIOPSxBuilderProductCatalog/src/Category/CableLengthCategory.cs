using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    /// <summary>
    /// Category that exposes the cable length per segment field, found by its association name as
    /// fields are added.
    /// </summary>
    [Serializable]
    public class CableLengthCategory : CategoryConfigurationModel, ICableLengthCategory
    {
        /// <summary>
        /// Stays null until a field named CableLengthPerSegment is added, so
        /// CableLengthPerSegmentField can return null.
        /// </summary>
        private ICableSegmentListField _segmentListField;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CableLengthCategory" /> class.
        /// </summary>
        /// <param name="definition">The category definition.</param>
        public CableLengthCategory(ICategoryDefinition definition)
            : base(definition)
        {
        }

        /// <summary>
        ///     Prevents a default instance of the <see cref="CableLengthCategory" /> class from being created.
        /// </summary>
        /// <remarks>
        ///     This constructor is needed to support deserialisation.
        /// </remarks>
        private CableLengthCategory()
        {
        }

        /// <summary>
        /// Any other field is ignored. If two fields share the name, the later one replaces the
        /// earlier one.
        /// </summary>
        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            switch (field.Association.Field)
            {
                case "CableLengthPerSegment":
                    _segmentListField = (ICableSegmentListField) field;
                    break;
            }
        }

        /// <summary>
        ///     The cable length Per Segment.
        /// </summary>
        [XmlIgnore]
        public ICableSegmentListField CableLengthPerSegmentField
        {
            get { return _segmentListField; }
        }

        /// <summary>
        ///     Duplicate this category configuration model.
        /// </summary>
        /// <returns>
        ///     A copy of the configuration item.
        /// </returns>
        public override ICategoryConfiguration Duplicate()
        {
            // Builds the copy from the same definition and lets CopyTo fill in the field state, so
            // the result is an instance of this type and not of the base.
            var copy = new CableLengthCategory(Definition);
            CopyTo(copy);
            return copy;
        }
    }
}
