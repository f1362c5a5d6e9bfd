using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    /// <summary>
    /// Category that exposes the CANopen channel package segment list field, found by its
    /// association name as fields are added.
    /// </summary>
    [Serializable]
    public class CANOPENCategory : CategoryConfigurationModel, ICANOPENCategory
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="CANOPENCategory" /> class.
        /// </summary>
        /// <param name="definition">The category definition.</param>
        public CANOPENCategory(ICategoryDefinition definition)
            : base(definition)
        {
        }

        /// <summary>
        ///     Prevents a default instance of the <see cref="CANOPENCategory" /> class from being created.
        /// </summary>
        /// <remarks>
        ///     This constructor is needed to support deserialisation.
        /// </remarks>
        private CANOPENCategory()
        {
        }

        /// <summary>
        ///     The CANopen channel package segment list.
        /// </summary>
        [XmlIgnore]
        public ICanOpenChannelPackageSegmentListField SegmentListField { get; private set; }

        /// <summary>
        ///     Duplicate this category configuration model.
        /// </summary>
        /// <returns>
        ///     A copy of the configuration item.
        /// </returns>
        public override ICategoryConfiguration Duplicate()
        {
            // Builds a new instance from the same definition and lets CopyTo bring over the field
            // state, so the copy does not share this instance.
            var copy = new CANOPENCategory(Definition);
            CopyTo(copy);
            return copy;
        }

        /// <summary>
        /// Fields under any other association name are ignored, and SegmentListField stays null
        /// until a matching field is added.
        /// </summary>
        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            switch (field.Association.Field)
            {
                case "CanOpenChannelPackageSegmentList":
                    SegmentListField = (ICanOpenChannelPackageSegmentListField) field;
                    break;
            }
        }
    }
}
